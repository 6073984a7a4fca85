// Devart.UniDac, unit UniProvider: the provider a UniDAC connection works through (TUniProvider),
// the registry of providers (TUniProviders), the provider options (TOptionsList and the option
// kinds), the connect dialog service and the SQL formatter that turns UniDAC's {fn ...} escapes
// into each server's SQL.
namespace Devart.UniDac
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Dac.Units;

    /// <summary>An option a provider takes (a name=value line of a UniDAC component's options):
    /// its property code and the classes that take it.</summary>
    public abstract partial class TOption
    {
        /// <summary>
        /// The key in Name=Value lines. FindOption matches it ignoring case.
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// Passed as the Prop argument of the target object's SetProp.
        /// </summary>
        public readonly int Code;
        /// <summary>
        /// Null entries are skipped by IsFor, and an empty array makes the option apply to nothing.
        /// </summary>
        public readonly _TClass[] Classes;
        /// <summary>
        /// Used as it is, not parsed, when SetObjectProps sets all props and no line names the
        /// option. It must already have the type the target's SetProp expects.
        /// </summary>
        public readonly object DefaultValue;

        protected TOption(string Name, int Code, _TClass[] Classes, object DefaultValue)
        {
            this.Name = Name;
            this.Code = Code;
            this.Classes = Classes;
            this.DefaultValue = DefaultValue;
        }

        /// <summary>The value of the option's text.</summary>
        public abstract object GetValue(string Text);

        /// <summary>True when the option is for objects of that class (or one derived from it).</summary>
        public bool IsFor(object Obj)
        {
            // Any one listed class is enough, and a derived class counts: an option listing
            // TCRCommand also applies to a provider's own subclass of it.
            foreach (_TClass c in Classes)
                if (c != null && c.InstanceType.IsInstanceOfType(Obj))
                    return true;
            return false;
        }
    }

    public partial class TIntegerOption : TOption
    {
        public TIntegerOption(string Name, int Code, _TClass[] Classes, object DefaultValue) : base(Name, Code, Classes, DefaultValue) { }

        public override object GetValue(string Text)
        {
            int v;
            // Uses invariant culture and NumberStyles.Integer: " 42 " gives 42 and "-7" gives -7,
            // while "1,000" or "4.0" throw EDAError naming the option.
            if (!int.TryParse(Text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v))
                throw new EDAError(0, string.Format("Invalid value of option {0}: {1}", Name, Text));
            return v;
        }
    }

    public partial class TStringOption : TOption
    {
        public TStringOption(string Name, int Code, _TClass[] Classes, object DefaultValue) : base(Name, Code, Classes, DefaultValue) { }

        public override object GetValue(string Text)
        {
            // The text is kept as written and not trimmed, so any surrounding spaces reach
            // SetProp.
            return Text;
        }
    }

    public partial class TBooleanOption : TOption
    {
        public TBooleanOption(string Name, int Code, _TClass[] Classes, object DefaultValue) : base(Name, Code, Classes, DefaultValue) { }

        public override object GetValue(string Text)
        {
            string t = Text.Trim();
            // Accepts True or False in any case, and also 1 or 0. Other text, such as "yes" or an
            // empty value, throws.
            if (string.Equals(t, "True", StringComparison.OrdinalIgnoreCase) || t == "1")
                return true;
            if (string.Equals(t, "False", StringComparison.OrdinalIgnoreCase) || t == "0")
                return false;
            throw new EDAError(0, string.Format("Invalid value of option {0}: {1}", Name, Text));
        }
    }

    public partial class TEnumeratorOption : TOption
    {
        public readonly Type EnumType;

        public TEnumeratorOption(string Name, int Code, _TClass[] Classes, object DefaultValue, Type EnumType) : base(Name, Code, Classes, DefaultValue)
        {
            this.EnumType = EnumType;
        }

        /// <summary>The member of that name, with or without its two-letter prefix (mpTCP or TCP).</summary>
        public override object GetValue(string Text)
        {
            string t = Text.Trim();
            // Names are tried in declaration order and the first match wins. A name matches either
            // whole, ignoring case, or with its leading underscores and first two characters
            // removed. For a member mpTCP, both "MPTCP" and "tcp" give it.
            foreach (string n in Enum.GetNames(EnumType))
                if (string.Equals(n, t, StringComparison.OrdinalIgnoreCase) || string.Equals(n.TrimStart('_').Substring(2), t, StringComparison.OrdinalIgnoreCase))
                    return Enum.Parse(EnumType, n);
            throw new EDAError(0, string.Format("Invalid value of option {0}: {1}", Name, Text));
        }
    }

    /// <summary>The options of one kind (connection, SQL, data set, ...) of a provider.</summary>
    public partial class TOptionsList
    {
        /// <summary>
        /// Options are kept in the order they were added, which is the order SetObjectProps sets
        /// them in.
        /// </summary>
        private readonly List<TOption> FItems = new List<TOption>();
        public readonly string ProviderName;

        public TOptionsList(string ProviderName)
        {
            this.ProviderName = ProviderName;
        }

        public int Count { get { return FItems.Count; } }
        public TOption this[int Index] { get { return FItems[Index]; } }

        public void Add(TOption Option)
        {
            // Duplicate names are not rejected; FindOption then returns the first option with that
            // name.
            FItems.Add(Option);
        }

        public TOption FindOption(string Name)
        {
            foreach (TOption o in FItems)
                if (string.Equals(o.Name, Name, StringComparison.OrdinalIgnoreCase))
                    return o;
            // Returns null when no option has that name.
            return null;
        }

        /// <summary>
        /// This public GetEnumerator is what lets foreach walk the list, as SetObjectProps does.
        /// </summary>
        public IEnumerator<TOption> GetEnumerator()
        {
            return FItems.GetEnumerator();
        }
    }

    /// <summary>A server's provider: the classes of its connection, command, record set and
    /// services, and the options they take.</summary>
    public partial class TUniProvider : Component
    {
        /// <summary>
        /// Each list is created empty on its first Get...Options call; derived providers add the
        /// options.
        /// </summary>
        protected internal TOptionsList FConnectionOptions;
        protected internal TOptionsList FSQLOptions;
        protected internal TOptionsList FDataSetOptions;
        protected internal TOptionsList FScriptOptions;
        protected internal TOptionsList FLoaderOptions;
        protected internal TOptionsList FDumpOptions;

        private Exception NotSupported(string What)
        {
            // The message uses the runtime class name of the provider.
            return new EDAError(0, GetType().Name + " does not support " + What);
        }

        /// <summary>
        /// Both return false by default, so TUniConnection sends neither Database nor Port unless a
        /// provider overrides these.
        /// </summary>
        public virtual bool IsDatabaseSupported() { return false; }
        public virtual bool IsPortSupported() { return false; }

        /// <summary>
        /// Each of these throws EDAError with "... does not support ..." unless a derived provider
        /// overrides it. The connect dialog service, data types map and SQL formatter instead fall
        /// back to their base classes.
        /// </summary>
        public virtual TSQLParser.MetaTSQLParser GetParserClass() { throw NotSupported("a parser"); }
        public virtual TCRConnectionParameters.MetaTCRConnectionParameters GetConnectionParametersClass() { throw NotSupported("pooling"); }
        public virtual TCRConnectionPoolManager.MetaTCRConnectionPoolManager GetConnectionPoolingManagerClass() { throw NotSupported("pooling"); }
        public virtual TCRConnection.MetaTCRConnection GetConnectionClass() { throw NotSupported("connections"); }
        public virtual TCRServerEnumerator.MetaTCRServerEnumerator GetServerEnumeratorClass() { throw NotSupported("server lists"); }
        public virtual TCRTransaction.MetaTCRTransaction GetTransactionClass() { throw NotSupported("transactions"); }
        public virtual TCRCommand.MetaTCRCommand GetCommandClass() { throw NotSupported("commands"); }
        public virtual TCRRecordSet.MetaTCRRecordSet GetRecordSetClass() { throw NotSupported("record sets"); }
        public virtual TDADataSetService.MetaTDADataSetService GetDataSetServiceClass() { throw NotSupported("updates"); }
        public virtual TDAScriptProcessor.MetaTDAScriptProcessor GetScriptProcessorClass() { throw NotSupported("scripts"); }
        public virtual TCRLoader.MetaTCRLoader GetLoaderClass() { throw NotSupported("loading"); }
        public virtual TDADumpProcessor.MetaTDADumpProcessor GetDumpProcessorClass() { throw NotSupported("dumps"); }
        public virtual TCRMetaData.MetaTCRMetaData GetMetaDataClass() { throw NotSupported("metadata"); }
        public virtual TConnectDialogService.MetaTConnectDialogService GetConnectDialogServiceClass() { return TConnectDialogService.MetaTConnectDialogService.Instance; }
        public virtual TDataTypesMap.MetaTDataTypesMap GetDataTypesMap() { return TDataTypesMap.MetaTDataTypesMap.Instance; }
        public virtual TUniSqlFormatter.MetaTUniSqlFormatter GetSqlFormatterClass() { return TUniSqlFormatter.MetaTUniSqlFormatter.Instance; }

        /// <summary>
        /// Created lazily with this provider's name. Since the registry shares one provider per
        /// name, every user of that provider sees the same lists.
        /// </summary>
        public virtual TOptionsList GetConnectionOptions() { return FConnectionOptions ?? (FConnectionOptions = new TOptionsList(ProviderName)); }
        public virtual TOptionsList GetSQLOptions() { return FSQLOptions ?? (FSQLOptions = new TOptionsList(ProviderName)); }
        public virtual TOptionsList GetDataSetOptions() { return FDataSetOptions ?? (FDataSetOptions = new TOptionsList(ProviderName)); }
        public virtual TOptionsList GetScriptOptions() { return FScriptOptions ?? (FScriptOptions = new TOptionsList(ProviderName)); }
        public virtual TOptionsList GetLoaderOptions() { return FLoaderOptions ?? (FLoaderOptions = new TOptionsList(ProviderName)); }
        public virtual TOptionsList GetDumpOptions() { return FDumpOptions ?? (FDumpOptions = new TOptionsList(ProviderName)); }

        /// <summary>The provider's name as its class reference gives it.</summary>
        public string ProviderName
        {
            // The name comes from the class reference of the runtime type, so a subclass gets its
            // own name.
            get { return ((__n007649034f3ce461491a08a6)TMetaClass.Of(GetType())).GetProviderName(); }
        }

        /// <summary>Sets the options that apply to Obj: each option of the provider for Obj's class
        /// gets its value from the Options lines (Name=Value, optionally ProviderName.Name=Value), or
        /// its default when SetAllProps.</summary>
        public virtual void SetObjectProps(object Obj, TStrings Options, bool SetAllProps)
        {
            // All six lists are searched for every object. IsFor decides which options apply, not
            // the list an option sits in, so one option can reach several kinds of objects.
            foreach (TOptionsList list in new[] { GetConnectionOptions(), GetSQLOptions(), GetDataSetOptions(),
                GetScriptOptions(), GetLoaderOptions(), GetDumpOptions() })
                foreach (TOption option in list)
                {
                    if (!option.IsFor(Obj))
                        continue;
                    string text = null;
                    if (Options != null)
                    {
                        // The provider-qualified line is tried first. With provider name P, a line
                        // "P.Opt=1" wins over "Opt=0".
                        int i = Options.IndexOfName(ProviderName + "." + option.Name);
                        if (i < 0)
                            i = Options.IndexOfName(option.Name);
                        // The value is the text after the name and its "=".
                        if (i >= 0)
                            text = Options.get_ValueFromIndex(i);
                    }
                    // A line with unparsable text throws from GetValue, and the remaining options
                    // are then not set. With SetAllProps false, options that no line names are
                    // left untouched.
                    if (text != null)
                        SetProp(Obj, option.Code, option.GetValue(text));
                    else if (SetAllProps)
                        SetProp(Obj, option.Code, option.DefaultValue);
                }
        }

        /// <summary>Calls the SetProp of whichever provider object Obj is.</summary>
        public static bool SetProp(object Obj, int Prop, object Value)
        {
            // Types are tested in this order and the first match handles the call. An object of
            // none of these types gets nothing, and the method returns false.
            if (Obj is TCRConnection) return ((TCRConnection)Obj).SetProp(Prop, Value);
            if (Obj is TCRRecordSet) return ((TCRRecordSet)Obj).SetProp(Prop, Value);
            if (Obj is TCRCommand) return ((TCRCommand)Obj).SetProp(Prop, Value);
            if (Obj is TCRTransaction) return ((TCRTransaction)Obj).SetProp(Prop, Value);
            if (Obj is TDataSetService) return ((TDataSetService)Obj).SetProp(Prop, Value);
            if (Obj is TCRLoader) return ((TCRLoader)Obj).SetProp(Prop, Value);
            if (Obj is TDADumpProcessor) return ((TDADumpProcessor)Obj).SetProp(Prop, Value);
            if (Obj is TCRConnectionParameters) return ((TCRConnectionParameters)Obj).SetProp(Prop, Value);
            if (Obj is TCRServerEnumerator) return ((TCRServerEnumerator)Obj).SetProp(Prop, Value);
            if (Obj is TConnectDialogService) return ((TConnectDialogService)Obj).SetProp(Prop, Value);
            return false;
        }

        public partial class __n007649034f3ce461491a08a6
        {
            /// <summary>The name a UniDAC connection's ProviderName selects this provider by.</summary>
            public virtual string GetProviderName()
            {
                // A class named TSampleUniProvider gives "Sample". A class whose name doesn't end
                // in UniProvider keeps its whole name, minus any leading T.
                string n = InstanceType.Name;
                if (n.StartsWith("T"))
                    n = n.Substring(1);
                return n.EndsWith("UniProvider") ? n.Substring(0, n.Length - "UniProvider".Length) : n;
            }
        }
    }

    /// <summary>The registered providers, by name.</summary>
    public partial class TUniProviders
    {
        /// <summary>
        /// Registered classes, in registration order.
        /// </summary>
        private readonly List<TUniProvider.MetaClass> FClasses = new List<TUniProvider.MetaClass>();
        /// <summary>
        /// Caches one provider per name, created on first request. Keys ignore case, matching the
        /// lookup in GetProvider.
        /// </summary>
        private readonly Dictionary<string, TUniProvider> FInstances = new Dictionary<string, TUniProvider>(StringComparer.OrdinalIgnoreCase);

        public void RegisterProvider(TUniProvider.MetaClass ProviderClass)
        {
            // This lock guards both FClasses and FInstances. Registering the same class twice is
            // ignored.
            lock (FClasses)
                if (!FClasses.Contains(ProviderClass))
                    FClasses.Add(ProviderClass);
        }

        public void UnRegisterProvider(TUniProvider.MetaClass ProviderClass)
        {
            lock (FClasses)
            {
                FClasses.Remove(ProviderClass);
                // Also drops the cached instance, so registering the class again later creates a
                // new provider.
                FInstances.Remove(Name(ProviderClass));
            }
        }

        private static string Name(TUniProvider.MetaClass c)
        {
            return ((TUniProvider.__n007649034f3ce461491a08a6)c).GetProviderName();
        }

        public void GetProviderNames(TStrings Names)
        {
            // The list is cleared first and then filled with names in registration order.
            Names.Clear();
            lock (FClasses)
                foreach (TUniProvider.MetaClass c in FClasses)
                    Names.Add(Name(c));
        }

        /// <summary>The (shared) provider of that name, or null.</summary>
        public TUniProvider GetProvider(string ProviderName)
        {
            lock (FClasses)
            {
                TUniProvider p;
                // A null name is looked up as "" in the cache and matches no class in the loop, so
                // it returns null.
                if (FInstances.TryGetValue(ProviderName ?? "", out p))
                    return p;
                foreach (TUniProvider.MetaClass c in FClasses)
                    if (string.Equals(Name(c), ProviderName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Created once, inside the lock, and cached under the class's own name, so
                        // later calls in any case get this same instance.
                        p = (TUniProvider)c.__n44d8890f883820620ec58307();
                        FInstances[Name(c)] = p;
                        return p;
                    }
            }
            // Unregistered names give null; TUniConnection.GetProvider turns that into EDAError.
            return null;
        }
    }

    /// <summary>What a connect dialog shows for a provider.</summary>
    public partial class TConnectDialogService
    {
        public TConnectDialogService()
        {
        }

        /// <summary>
        /// The base service takes and reports no properties (both return false), enables every
        /// field and keeps no database history.
        /// </summary>
        public virtual bool SetProp(int Prop, object Value) { return false; }
        public virtual bool GetProp(int Prop, ref object Value) { return false; }
        public virtual bool ServerEnabled() { return true; }
        public virtual bool UsernameEnabled() { return true; }
        public virtual bool PasswordEnabled() { return true; }
        public virtual bool DatabaseEnabled() { return true; }
        public virtual bool PortEnabled() { return true; }
        public virtual bool UseDatabaseHistory() { return false; }
    }

    /// <summary>Turns UniDAC's server-neutral SQL escapes into a server's SQL: {fn NAME(args)} into
    /// the server's function (FFunctions: name with its Format template) and {NAME} macros into
    /// their text (FPredefinedMacros).</summary>
    public partial class TUniSqlFormatter
    {
        /// <summary>
        /// Holds function names as the strings and their Format templates as the objects.
        /// FPredefinedMacros holds macro names with their text the same way.
        /// </summary>
        protected internal TStrings FFunctions;
        protected internal TStrings FPredefinedMacros;

        public TUniSqlFormatter()
        {
        }

        /// <summary>
        /// Both quote characters default to a double quote. Text inside them, like text inside
        /// single quotes, is copied unchanged by Expand.
        /// </summary>
        protected internal virtual char LeftQuote() { return '"'; }
        protected internal virtual char RightQuote() { return '"'; }

        /// <summary>The server's call of a function; unknown functions are left as they are.</summary>
        protected internal virtual string GetFunction(string FunctionName, string[] Params)
        {
            // An unknown name is rebuilt from its trimmed arguments: F with ["a","b"] gives "F(a,
            // b)".
            int i = FFunctions == null ? -1 : FFunctions.IndexOf(FunctionName);
            if (i < 0)
                return FunctionName + "(" + string.Join(", ", Params) + ")";
            string template = Convert.ToString(FFunctions.get_Objects(i));
            // The template is formatted with the arguments: the template "SUBSTR(%s, %s)" with x
            // and 1 gives "SUBSTR(x, 1)".
            return Borland.Vcl.Units.SysUtils.Format(template, Params);
        }

        /// <summary>The SQL with its escapes replaced (quoted text is left as it is).</summary>
        public string Expand(string SQL)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < SQL.Length)
            {
                char c = SQL[i];
                // Quoted text is copied whole, so braces inside it, as in 'a{b}', are never
                // expanded.
                if (c == '\'' || c == LeftQuote())
                {
                    char close = c == '\'' ? '\'' : RightQuote();
                    int j = SQL.IndexOf(close, i + 1);
                    // With no closing quote, the rest of the SQL is copied as it is.
                    j = j < 0 ? SQL.Length - 1 : j;
                    sb.Append(SQL, i, j - i + 1);
                    i = j + 1;
                    continue;
                }
                if (c == '{')
                {
                    // An unmatched '{', or one whose body is neither fn nor a known macro, is
                    // copied as a single character. Scanning then goes on inside the braces.
                    int end = SQL.IndexOf('}', i);
                    if (end > i)
                    {
                        string body = SQL.Substring(i + 1, end - i - 1).Trim();
                        // "fn" must be followed by a space and may be in any case. For example,
                        // {fn UPPER(x)} gives the name UPPER with the argument x.
                        if (body.StartsWith("fn ", StringComparison.OrdinalIgnoreCase))
                        {
                            string call = body.Substring(3).Trim();
                            int p = call.IndexOf('(');
                            string name = p < 0 ? call : call.Substring(0, p).Trim();
                            // The arguments are the text between the first '(' and the last ')'
                            // inside the braces, so nested calls stay whole: F(G(a,b),c) splits
                            // into "G(a,b)" and "c".
                            string[] args = p < 0 ? new string[0] : SplitArgs(call.Substring(p + 1, call.LastIndexOf(')') - p - 1));
                            sb.Append(GetFunction(name, args));
                            i = end + 1;
                            continue;
                        }
                        // The body is trimmed first, so "{ NAME }" looks up the macro NAME.
                        int m = FPredefinedMacros == null ? -1 : FPredefinedMacros.IndexOf(body);
                        if (m >= 0)
                        {
                            sb.Append(Convert.ToString(FPredefinedMacros.get_Objects(m)));
                            i = end + 1;
                            continue;
                        }
                    }
                }
                sb.Append(c);
                i++;
            }
            return sb.ToString();
        }

        private static string[] SplitArgs(string Text)
        {
            List<string> r = new List<string>();
            // Depth counts parentheses outside quotes, and a comma splits only at depth 0.
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < Text.Length; i++)
            {
                char c = Text[i];
                // Each single quote toggles quoting, so commas and parentheses inside 'a,b' are
                // ignored.
                if (c == '\'')
                    quoted = !quoted;
                else if (!quoted && c == '(')
                    depth++;
                else if (!quoted && c == ')')
                    depth--;
                else if (!quoted && depth == 0 && c == ',')
                {
                    r.Add(Text.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            // Blank text gives no arguments, so F() has zero. "a," gives "a" and an empty
            // argument.
            if (Text.Trim().Length > 0)
                r.Add(Text.Substring(start).Trim());
            return r.ToArray();
        }
    }
}

namespace Devart.UniDac.Units
{
    using Devart.UniDac;

    /// <summary>Unit UniProvider: the registry every provider unit registers its provider with.</summary>
    public sealed partial class UniProvider
    {
        /// <summary>
        /// The one registry for the process, created when this class is initialized.
        /// </summary>
        public static readonly TUniProviders UniProviders = new TUniProviders();
    }

    /// <summary>Unit UniConsts: the messages of the SQL formatter.</summary>
    public sealed partial class UniConsts
    {
        /// <summary>
        /// The %s marks where Format puts the function name or the datepart.
        /// </summary>
        public const string SWrongArgCnt = "Wrong argument count of function %s";
        public const string SUnknownDatepart = "Unknown datepart %s";
    }
}
