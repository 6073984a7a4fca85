// Stand-in for the Borland RTL of Delphi for .NET: class references (metaclasses) and the TObject
// helpers (Free, ClassName, ClassParent, InheritsFrom, ...) the compiler routed TObject's methods to.
// Each Delphi class carries a nested meta class that sets FInstanceTypeHandle and FClassParent and
// overrides the virtual constructor __n44d8890f883820620ec58307. The callers name the root meta class
// by several names (TMetaClass, TClass, TClassRec, _TClass, TComponentClass, ep,
// __na21253d601aa31a4612b438b); they form one chain so that each name accepts every class reference.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Borland.Delphi
{
    /// <summary>A Delphi class reference: the class it stands for, its parent and its virtual constructor.</summary>
    public class TMetaClass
    {
        /// <summary>The class reference last published by a meta class's static constructor.</summary>
        protected static TMetaClass __instance;

        protected internal RuntimeTypeHandle FInstanceTypeHandle;
        protected internal TMetaClass FClassParent;

        public Type InstanceType { get { return Type.GetTypeFromHandle(FInstanceTypeHandle); } }

        /// <summary>The parameterless virtual constructor: creates an instance of the class referred to.</summary>
        public virtual object __n44d8890f883820620ec58307()
        {
            return Activator.CreateInstance(InstanceType, true);
        }

        public override string ToString() { return InstanceType.Name; }

        /// <summary>
        /// Calls the class's virtual constructor that takes these arguments: the meta class's
        /// __n44d8890f883820620ec58307 overload of that arity, else the class's own constructor.
        /// </summary>
        public object Create(params object[] args)
        {
            if (args.Length == 0) return __n44d8890f883820620ec58307();
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != "__n44d8890f883820620ec58307") continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                bool fits = true;
                for (int i = 0; i < ps.Length && fits; i++)
                    fits = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
                if (fits) return m.Invoke(this, args);
            }
            return Activator.CreateInstance(InstanceType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        /// <summary>Some callers read a class reference as the System.Type of the class.</summary>
        public static implicit operator Type(TMetaClass meta) { return meta == null ? null : meta.InstanceType; }

        private static readonly Dictionary<Type, TMetaClass> metas = new Dictionary<Type, TMetaClass>();

        /// <summary>The class reference of a type: its own nested meta class if it has one, else a plain one.</summary>
        public static TMetaClass Of(Type type)
        {
            if (type == null) return null;
            lock (metas)
            {
                TMetaClass meta;
                if (metas.TryGetValue(type, out meta)) return meta;
            }
            TMetaClass found = null;
            foreach (Type nested in type.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!typeof(TMetaClass).IsAssignableFrom(nested) || nested.IsAbstract || nested.ContainsGenericParameters) continue;
                RuntimeHelpers.RunClassConstructor(nested.TypeHandle);
                found = FindPublished(nested, type) ?? (TMetaClass)Activator.CreateInstance(nested, true);
                if (found.InstanceType == type) break;
                found = null;
            }
            if (found == null)
            {
                found = new __na21253d601aa31a4612b438b();
                found.FInstanceTypeHandle = type.TypeHandle;
            }
            if (found.FClassParent == null && type.BaseType != null && type.BaseType != typeof(object))
                found.FClassParent = Of(type.BaseType);
            lock (metas)
            {
                TMetaClass meta;
                if (metas.TryGetValue(type, out meta)) return meta;
                metas[type] = found;
            }
            return found;
        }

        private static TMetaClass FindPublished(Type metaType, Type classType)
        {
            foreach (Type holder in new[] { metaType, classType })
                foreach (FieldInfo f in holder.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(TMetaClass).IsAssignableFrom(f.FieldType))
                    {
                        TMetaClass m = f.GetValue(null) as TMetaClass;
                        if (m != null && m.GetType() == metaType) return m;
                    }
            return null;
        }
    }

    /// <summary>Name the callers give the class-reference type (see TMetaClass).</summary>
    public class TClass : TMetaClass { }

    /// <summary>Name the callers give the class-reference type (see TMetaClass).</summary>
    public class TClassRec : TClass { }

    /// <summary>Name the callers give the class-reference type (see TMetaClass).</summary>
    public class _TClass : TClassRec { }

    /// <summary>Compiled name the callers give the class-reference type (see TMetaClass).</summary>
    public class ep : Borland.Vcl.TComponentClass { }

    /// <summary>The base every meta class of the providers derives from.</summary>
    public class __na21253d601aa31a4612b438b : ep { }

    /// <summary>TObject's methods, for any object or class reference.</summary>
    public static class TObjectHelper
    {
        /// <summary>Frees an object: disposes it when it holds resources; nil is ignored.</summary>
        public static void Free(object obj)
        {
            IDisposable d = obj as IDisposable;
            if (d != null) d.Dispose();
        }

        public static __na21253d601aa31a4612b438b ClassType(object obj)
        {
            return obj == null ? null : Cast(TMetaClass.Of(obj.GetType()));
        }

        public static string ClassName(object obj)
        {
            TMetaClass meta = obj as TMetaClass;
            return meta != null ? meta.InstanceType.Name : obj.GetType().Name;
        }

        public static string ClassName(TMetaClass meta) { return meta.InstanceType.Name; }

        public static bool ClassNameIs(TMetaClass meta, string name)
        {
            return string.Equals(meta.InstanceType.Name, name, StringComparison.OrdinalIgnoreCase);
        }

        public static bool ClassNameIs(object obj, string name) { return ClassNameIs(ClassType(obj), name); }

        public static __na21253d601aa31a4612b438b ClassParent(TMetaClass meta)
        {
            if (meta.FClassParent != null) return Cast(meta.FClassParent);
            Type b = meta.InstanceType.BaseType;
            return b == null ? null : Cast(TMetaClass.Of(b));
        }

        public static Type ClassInfo(TMetaClass meta) { return meta.InstanceType; }

        // The same methods for callers that hold the class as a System.Type.
        public static string ClassName(Type type) { return type.Name; }
        public static bool ClassNameIs(Type type, string name) { return string.Equals(type.Name, name, StringComparison.OrdinalIgnoreCase); }
        public static __na21253d601aa31a4612b438b ClassParent(Type type) { return type.BaseType == null ? null : Cast(TMetaClass.Of(type.BaseType)); }
        public static Type ClassInfo(Type type) { return type; }
        public static bool InheritsFrom(Type type, Type aClass) { return aClass != null && aClass.IsAssignableFrom(type); }
        public static MemberInfo MethodAddress(Type type, string name) { return MethodAddress(TMetaClass.Of(type), name); }
        public static string MethodName(Type type, MemberInfo code) { return code == null ? string.Empty : code.Name; }

        public static bool InheritsFrom(TMetaClass meta, TMetaClass aClass)
        {
            return aClass != null && aClass.InstanceType.IsAssignableFrom(meta.InstanceType);
        }

        public static MemberInfo MethodAddress(TMetaClass meta, string name)
        {
            return meta.InstanceType.GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
        }

        public static string MethodName(TMetaClass meta, MemberInfo code) { return code == null ? string.Empty : code.Name; }

        /// <summary>The value of the named field (Delphi's published field address).</summary>
        public static object FieldAddress(object obj, string name)
        {
            FieldInfo f = obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase);
            return f == null ? null : f.GetValue(obj);
        }

        /// <summary>Sends a message record to the object's message method; objects here have none, so it is ignored.</summary>
        public static void Dispatch(object obj, ref object message)
        {
            MethodInfo m = obj.GetType().GetMethod("DefaultHandler", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                object[] args = { message };
                m.Invoke(obj, args);
                message = args[0];
            }
        }

        internal static __na21253d601aa31a4612b438b Cast(TMetaClass meta)
        {
            __na21253d601aa31a4612b438b m = meta as __na21253d601aa31a4612b438b;
            if (m != null || meta == null) return m;
            m = new __na21253d601aa31a4612b438b();
            m.FInstanceTypeHandle = meta.FInstanceTypeHandle;
            m.FClassParent = meta.FClassParent;
            return m;
        }
    }

    /// <summary>Delphi's exception constructors that take a class reference (Exception.CreateFmt etc.).</summary>
    public static class ExceptionHelper
    {
        public static Exception CreateFmt(TMetaClass meta, string msg, object[] args)
        {
            return Create(meta, Borland.Vcl.Units.SysUtils.Format(msg, args));
        }

        public static Exception CreateHelp(TMetaClass meta, string msg, int helpContext)
        {
            Exception e = Create(meta, msg);
            e.HelpLink = helpContext.ToString();
            return e;
        }

        public static Exception CreateFmtHelp(TMetaClass meta, string msg, object[] args, int helpContext)
        {
            return CreateHelp(meta, Borland.Vcl.Units.SysUtils.Format(msg, args), helpContext);
        }

        private static Exception Create(TMetaClass meta, string msg)
        {
            Type t = meta == null ? typeof(Exception) : meta.InstanceType;
            return (Exception)Activator.CreateInstance(t, msg);
        }
    }
}
