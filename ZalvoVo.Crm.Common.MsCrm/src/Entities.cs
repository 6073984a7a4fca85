// The CRM entity types that BusinessEntity (BusinessEntity.cs) and TargetUpdate (Web_References.MsCrm.Reference.cs)
// name in their XmlInclude lists, so that a serializer of either base also reads and writes each kind by name
// (xsi:type). The code uses none of their members, so each is the bare kind.
#pragma warning disable 1591

namespace ZalvoVo.Crm.Common.MsCrm {

    /// <summary>
    /// With only Namespace set, the XML type name defaults to the class name, so this kind travels
    /// as xsi:type "salesliterature" in the 2006 namespace; renaming the class changes both what is
    /// written and what is recognised on read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class salesliterature : BusinessEntity { }

    /// <summary>
    /// The class adds no members, so an instance serializes exactly BusinessEntity's members plus
    /// its xsi:type tag, and reading that tag yields a kbarticle carrying only those members.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class kbarticle : BusinessEntity { }

    /// <summary>
    /// XmlSerializer builds instances through a public parameterless constructor; the implicit one
    /// serves here, and declaring only a constructor with parameters would stop this kind from
    /// being read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class isvconfig : BusinessEntity { }

    /// <summary>
    /// Type names match case-sensitively, so an incoming xsi:type of "Lead" does not resolve to
    /// this class; the lowercase spelling is the wire name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class lead : BusinessEntity { }

    /// <summary>
    /// Both the name and the namespace must match an incoming xsi:type: the same name under the
    /// 2007 namespace would not map here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class kbarticletemplate : BusinessEntity { }

    /// <summary>
    /// Kinds with a new_ prefix share the 2006 namespace with the built-in kinds, so their names
    /// share one name space and must stay distinct from every other type given that namespace in
    /// the same serializer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assessreport : BusinessEntity { }

    /// <summary>
    /// Mixed case like the TargetUpdate kinds, yet in the 2006 namespace: the wire name is exactly
    /// "DynamicEntity", and property elements a payload carries for it have no member here to land
    /// in.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class DynamicEntity : BusinessEntity { }

    /// <summary>
    /// Child elements a payload carries beyond BusinessEntity's members have no matching member
    /// here, so the serializer skips them on read (raising its UnknownElement event) and they are
    /// absent if the object is written back.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class workflowlog : BusinessEntity { }

    /// <summary>
    /// The serializer only knows this kind by name while it is both declared here and listed in the
    /// base's include list; a kind missing from either is not recognised.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class workflowdependency : BusinessEntity { }

    /// <summary>
    /// Matching is on the whole type name, never on a prefix: workflow, workflowlog and
    /// workflowdependency are three unrelated wire names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class workflow : BusinessEntity { }

    /// <summary>
    /// XmlSerializer processes only public types, so making this class internal would make building
    /// a serializer for BusinessEntity fail.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class wizardpage : BusinessEntity { }

    /// <summary>
    /// No members, no attributes beyond the namespace: an instance differs from a bare
    /// BusinessEntity only in the xsi:type it writes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class wizardaccessprivilege : BusinessEntity { }

    /// <summary>
    /// wfprocessinstance and wfprocess are separate wire names; an element tagged with one is never
    /// read as the other.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class wfprocessinstance : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class wfprocess : BusinessEntity { }

    /// <summary>
    /// When a member declared as BusinessEntity holds a webwizard, the serializer writes that
    /// element with xsi:type naming webwizard; holding a plain BusinessEntity, it writes no
    /// xsi:type.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class webwizard : BusinessEntity { }

    /// <summary>
    /// The type name carries no separator, so "usersettings" must arrive exactly in this form;
    /// "user_settings" or "UserSettings" would not resolve.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class usersettings : BusinessEntity { }

    /// <summary>
    /// The class declares nothing of its own, so every value a userquery carries through this code
    /// lives in BusinessEntity's members.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class userquery : BusinessEntity { }

    /// <summary>
    /// uomschedule and uom are distinct kinds; because matching uses the full name, the shorter one
    /// never captures the longer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class uomschedule : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class uom : BusinessEntity { }

    /// <summary>
    /// Long compound names like this one are still single XML type names; the serializer compares
    /// the whole string case-sensitively.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class transformationparametermapping : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class transformationmapping : BusinessEntity { }

    /// <summary>
    /// An element read with this xsi:type becomes a transactioncurrency object, so code that tests
    /// the runtime type with "is" or "as" sees this class rather than the base.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class transactioncurrency : BusinessEntity { }

    /// <summary>
    /// timezonerule, timezonelocalizedname and timezonedefinition share a prefix but are matched as
    /// whole, separate names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class timezonerule : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class timezonelocalizedname : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class timezonedefinition : BusinessEntity { }

    /// <summary>
    /// Reading xsi:type "territory" in the 2006 namespace yields this class; the same element
    /// without xsi:type reads as the declared member type instead.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class territory : BusinessEntity { }

    /// <summary>
    /// The class name doubles as the wire name, so "template" is what the serializer writes for it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class template : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class team : BusinessEntity { }

    /// <summary>
    /// A new_ kind declared here out of the surrounding order; order among these classes has no
    /// effect on how the serializer maps them.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assetdisposalpublicitycustomer : BusinessEntity { }

    /// <summary>
    /// new_assetproject is distinct from new_assetprojectdetails and new_assetproject_cancel
    /// declared further down; each is its own wire name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assetproject : BusinessEntity { }

    /// <summary>
    /// Writing an object of this class and reading it back gives another subscriptionsyncinfo
    /// holding only BusinessEntity's members, since the class keeps nothing else.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class subscriptionsyncinfo : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class subscriptionclients : BusinessEntity { }

    /// <summary>
    /// subscription, subscriptionclients and subscriptionsyncinfo are three separate names despite
    /// their shared prefix.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class subscription : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class subject : BusinessEntity { }

    /// <summary>
    /// Being a bare subtype, a site instance built in code and serialized produces only the base's
    /// elements plus the type tag.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class site : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class serviceappointment : BusinessEntity { }

    /// <summary>
    /// The wire name is "service"; it is a plain class name here and holds no members of its own.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class service : BusinessEntity { }

    /// <summary>
    /// Fiscal calendar kinds such as this one and the quarterly, monthly and annual ones each need
    /// their own class, since each arrives under its own type name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class semiannualfiscalcalendar : BusinessEntity { }

    /// <summary>
    /// The longest of the sdkmessageprocessingstep names; each of the three is matched as a whole,
    /// so none is read as another.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class sdkmessageprocessingstepsecureconfig : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class sdkmessageprocessingstepimage : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class sdkmessageprocessingstep : BusinessEntity { }

    /// <summary>
    /// sdkmessagefilter and sdkmessage are distinct wire names even though one begins with the
    /// other.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class sdkmessagefilter : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class sdkmessage : BusinessEntity { }

    /// <summary>
    /// An instance written from a member declared as BusinessEntity carries xsi:type "savedquery",
    /// which tells a reader to build this class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class savedquery : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class salesorderdetail : BusinessEntity { }

    /// <summary>
    /// salesorder and salesorderdetail are separate kinds; neither inherits from the other, both
    /// derive directly from BusinessEntity.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class salesorder : BusinessEntity { }

    /// <summary>
    /// Declared apart from salesliterature at the top; the two share no code and map to different
    /// names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class salesliteratureitem : BusinessEntity { }

    /// <summary>
    /// A role object serializes only what BusinessEntity defines; the subclass adds nothing to the
    /// payload beyond its type name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class role : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class resourcespec : BusinessEntity { }

    /// <summary>
    /// resourcegroup, resourcespec and resource are matched by full name, so each needs its own
    /// class to be read as more than the base.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class resourcegroup : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class resource : BusinessEntity { }

    /// <summary>
    /// The report kinds that follow each map one name to one class, with no members of their own.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class reportvisibility : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class reportlink : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class reportentity : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class reportcategory : BusinessEntity { }

    /// <summary>
    /// "report" is the wire name; the longer report-prefixed names above are unrelated types to the
    /// serializer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class report : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class relationshiprolemap : BusinessEntity { }

    /// <summary>
    /// relationshiprole and relationshiprolemap differ only by a suffix, which the name match still
    /// tells apart.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class relationshiprole : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class quotedetail : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class quoteclose : BusinessEntity { }

    /// <summary>
    /// quote, quoteclose and quotedetail each derive directly from BusinessEntity; a quoteclose is
    /// not a quote to the type system.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class quote : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class queueitem : BusinessEntity { }

    /// <summary>
    /// queue and queueitem are separate names; an element tagged queueitem becomes a queueitem
    /// object.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class queue : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class quarterlyfiscalcalendar : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class productpricelevel : BusinessEntity { }

    /// <summary>
    /// product and productpricelevel are distinct wire names despite sharing a prefix.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class product : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class privilege : BusinessEntity { }

    /// <summary>
    /// pricelevel carries no members, so any price data a payload holds for it is not kept on this
    /// object.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class pricelevel : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class plugintype : BusinessEntity { }

    /// <summary>
    /// pluginassembly and plugintype each have their own class so both names resolve on read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class pluginassembly : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class phonecall : BusinessEntity { }

    /// <summary>
    /// ownermapping is one of several mapping kinds here, each a separate, member-less name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class ownermapping : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class organizationui : BusinessEntity { }

    /// <summary>
    /// organization and organizationui are different names; the suffix keeps them apart in the
    /// match.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class organization : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class orderclose : BusinessEntity { }

    /// <summary>
    /// opportunity, opportunityclose and opportunityproduct each derive straight from
    /// BusinessEntity, not from one another.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class opportunityproduct : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class opportunityclose : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class opportunity : BusinessEntity { }

    /// <summary>
    /// A notification read from a payload keeps only the base's members, since the class declares
    /// none.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class notification : BusinessEntity { }

    /// <summary>
    /// Lowercase "tendercustomer" here; the TargetUpdate counterpart further down spells it
    /// "Tendercustomer" with a capital T, and both spellings are kept exactly as written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_tendercustomer : BusinessEntity { }

    /// <summary>
    /// new_ kinds from here down live in the same 2006 namespace as the built-in ones, so a new_
    /// name may not repeat any other name given that namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_systemparameter : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_steproles : BusinessEntity { }

    /// <summary>
    /// new_stepconditions and new_steproles are separate wire names with no shared members.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_stepconditions : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_selectmediumagency : BusinessEntity { }

    /// <summary>
    /// new_salesselect and the new_sales* kinds around it are matched by whole name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_salesselect : BusinessEntity { }

    /// <summary>
    /// new_salesrequireapplydetail and new_salesrequireapply differ only by a suffix, which keeps
    /// them distinct.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_salesrequireapplydetail : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_salesrequireapply : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_salesassetsdetail : BusinessEntity { }

    /// <summary>
    /// Each new_ kind in this run is a bare name-to-class mapping with no members to keep in step
    /// with the server's fields.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_reportassetsdetail : BusinessEntity { }

    /// <summary>
    /// Lowercase "receivablesmanagement"; its TargetUpdate counterpart uses
    /// "ReceivablesManagement", and neither spelling resolves to the other.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_receivablesmanagement : BusinessEntity { }

    /// <summary>
    /// Lowercase "receivablesdetails"; the TargetUpdate counterpart writes "receivablesDetails"
    /// with a capital D.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_receivablesdetails : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_province : BusinessEntity { }

    /// <summary>
    /// The three new_programereviewapplication kinds differ only in their suffix, and each needs
    /// its own class to be read as more than the base.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_programereviewapplication_log : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_programereviewapplication_detail : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_programereviewapplication : BusinessEntity { }

    /// <summary>
    /// Lowercase "paymentmanagement", while the TargetUpdate counterpart spells
    /// "PaymentManagement"; the serializer keeps each casing exactly.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_paymentmanagement : BusinessEntity { }

    /// <summary>
    /// Lowercase "paymentdetails" here, "Paymentdetails" on the TargetUpdate side; each is matched
    /// exactly as declared.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_paymentdetails : BusinessEntity { }

    /// <summary>
    /// The new_partner_* kinds share a prefix with new_partner yet are separate names; underscores
    /// are part of the wire name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_partner_year_tax : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_partner_punish : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_partner_exam : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_partner_dirty : BusinessEntity { }

    /// <summary>
    /// new_partner is the plain name; the suffixed kinds above it do not derive from it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_partner : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_merchantnotice_asset : BusinessEntity { }

    /// <summary>
    /// new_merchantnotice and new_merchantnotice_asset are distinct kinds, matched by whole name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_merchantnotice : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_lawselect_asset : BusinessEntity { }

    /// <summary>
    /// new_lawselect pairs with new_lawselect_asset only by name; both derive directly from
    /// BusinessEntity.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_lawselect : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_issuelist : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_interestinvestor : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_hireagency : BusinessEntity { }

    /// <summary>
    /// The new_flow* kinds that follow each map their own name, so an element tagged new_flowsteps
    /// never reads as new_flow.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_flowsteps : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_flowrole : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_flowfieldedit : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_flowapprovalcrf : BusinessEntity { }

    /// <summary>
    /// new_flow is the shortest of the flow names and is matched exactly, never as a prefix.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_flow : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_exchange_rate : BusinessEntity { }

    /// <summary>
    /// new_duplicatedetect_key and new_duplicatedetect differ only by a suffix; both must stay
    /// declared for each to resolve.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_duplicatedetect_key : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_duplicatedetect : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_debtor : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_country : BusinessEntity { }

    /// <summary>
    /// The new_contractmanager* kinds are four separate names; none derives from another.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_contractmanagerdetail : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_contractmanager_second_partner : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_contractmanager_second_account : BusinessEntity { }

    /// <summary>
    /// new_contractmanager is the plain name, listed after its suffixed siblings; declaration order
    /// does not matter to the serializer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_contractmanager : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_contract_exec : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_conferencedetail : BusinessEntity { }

    /// <summary>
    /// new_conference and new_conferencedetail are distinct wire names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_conference : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_city : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_bankaccount : BusinessEntity { }

    /// <summary>
    /// new_autonumberseq, new_autonumberprefix and new_autonumber each map their own name to a
    /// member-less class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_autonumberseq : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_autonumberprefix : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_autonumber : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assetprojectdetails : BusinessEntity { }

    /// <summary>
    /// new_assetproject_cancel uses an underscore suffix where new_assetprojectdetails does not;
    /// both forms are kept exactly.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assetproject_cancel : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assetdisposalpublicitydetails : BusinessEntity { }

    /// <summary>
    /// systemuser sits among the new_ kinds here, but its place in the list has no effect on name
    /// mapping.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class systemuser : BusinessEntity { }

    /// <summary>
    /// new_assetdisposalpublicity and its customer and details kinds are three names, each matched
    /// exactly.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assetdisposalpublicity : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_asset_init : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_asset_adj : BusinessEntity { }

    /// <summary>
    /// new_asset, new_asset_init and new_asset_adj are separate names; the underscore suffixes are
    /// part of each wire name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_asset : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assessselectionassetdetail : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assessselectform : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assessdetail : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_assessapplyform : BusinessEntity { }

    /// <summary>
    /// new_agent and new_advisorycustomer close the new_ run; like the rest, they hold no members.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_agent : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class new_advisorycustomer : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class monthlyfiscalcalendar : BusinessEntity { }

    /// <summary>
    /// mailmergetemplate is a single lowercase name; the serializer does not split it into words.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class mailmergetemplate : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class lookupmapping : BusinessEntity { }

    /// <summary>
    /// listmember and list are distinct names; the shorter never matches the longer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class listmember : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class list : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class license : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class letter : BusinessEntity { }

    /// <summary>
    /// The wire name is "task"; the class is a plain member-less subtype.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class task : BusinessEntity { }

    /// <summary>
    /// picklistmapping is a separate kind from the other mapping kinds and needs its own class to
    /// resolve.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class picklistmapping : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class kbarticlecomment : BusinessEntity { }

    /// <summary>
    /// invoicedetail and invoice each derive straight from BusinessEntity.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class invoicedetail : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class invoice : BusinessEntity { }

    /// <summary>
    /// incidentresolution and incident are matched by full name, so each needs its own declaration.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class incidentresolution : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class incident : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class importmap : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class importlog : BusinessEntity { }

    /// <summary>
    /// The import* kinds from here to "import" are six separate names; each element reads into its
    /// own class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class importjob : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class importfile : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class importdata : BusinessEntity { }

    /// <summary>
    /// The wire name is "import"; the longer import-prefixed names above are unrelated types to the
    /// serializer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class import : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class fixedmonthlyfiscalcalendar : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class fax : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class equipment : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class entitymap : BusinessEntity { }

    /// <summary>
    /// An email read from a payload becomes this class with only the base's members filled.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class email : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class duplicaterulecondition : BusinessEntity { }

    /// <summary>
    /// duplicaterule, duplicaterulecondition and duplicaterecord each have their own name and
    /// class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class duplicaterule : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class duplicaterecord : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class displaystring : BusinessEntity { }

    /// <summary>
    /// discounttype and discount are separate kinds despite the shared prefix.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class discounttype : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class discount : BusinessEntity { }

    /// <summary>
    /// customerrelationship, customeropportunityrole and customeraddress derive directly from
    /// BusinessEntity and share nothing but the prefix.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class customerrelationship : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class customeropportunityrole : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class customeraddress : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class contracttemplate : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class contractdetail : BusinessEntity { }

    /// <summary>
    /// contract, contractdetail and contracttemplate are distinct names; the serializer never
    /// treats one as another.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class contract : BusinessEntity { }

    /// <summary>
    /// contact is matched exactly, so it is not confused with the contract kinds beside it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class contact : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class constraintbasedgroup : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class competitor : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class columnmapping : BusinessEntity { }

    /// <summary>
    /// The campaign kinds here are five separate names, each read into its own member-less class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class campaignresponse : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class campaignitem : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class campaignactivityitem : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class campaignactivity : BusinessEntity { }

    /// <summary>
    /// campaign is the plain name; the suffixed ones above do not derive from it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class campaign : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class calendarrule : BusinessEntity { }

    /// <summary>
    /// calendar and calendarrule are separate names; the fiscal calendar kinds declared elsewhere
    /// are separate again.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class calendar : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class businessunitnewsarticle : BusinessEntity { }

    /// <summary>
    /// businessunit and businessunitnewsarticle differ by a suffix that the name match keeps apart.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class businessunit : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class businesstask : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class bulkoperationlog : BusinessEntity { }

    /// <summary>
    /// bulkoperation and bulkoperationlog each resolve only to their own class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class bulkoperation : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class bulkdeleteoperation : BusinessEntity { }

    /// <summary>
    /// bulkdeletefailure and bulkdeleteoperation share a prefix but are separate wire names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class bulkdeletefailure : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class attributemap : BusinessEntity { }

    /// <summary>
    /// asyncoperation is a member-less subtype; payload fields for it are not kept.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class asyncoperation : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class appointment : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class annualfiscalcalendar : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class annotation : BusinessEntity { }

    /// <summary>
    /// activitypointer, activityparty and activitymimeattachment are three distinct names.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class activitypointer : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class activityparty : BusinessEntity { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class activitymimeattachment : BusinessEntity { }

    /// <summary>
    /// account closes the 2006 kinds; from here on the types derive from TargetUpdate and use the
    /// 2007 namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public class account : BusinessEntity { }

    /// <summary>
    /// These kinds use the 2007 namespace and derive from TargetUpdate, so none of them can be read
    /// where a BusinessEntity is expected; each reads only as a TargetUpdate.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateLead : TargetUpdate { }

    /// <summary>
    /// With only Namespace set, the wire name is the class name, so this kind is written as
    /// xsi:type "TargetUpdateCustomerAddress" in the 2007 namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateCustomerAddress : TargetUpdate { }

    /// <summary>
    /// The class adds no members, so an instance serializes exactly TargetUpdate's members plus its
    /// xsi:type tag.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateAccount : TargetUpdate { }

    /// <summary>
    /// When a member declared as TargetUpdate holds this type, the serializer tags the element with
    /// this exact name; a plain TargetUpdate is written without xsi:type.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateActivityMimeAttachment : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateAnnotation : TargetUpdate { }

    /// <summary>
    /// The TargetUpdate names use mixed case, and since matching is case-sensitive,
    /// "TargetUpdateAnnualfiscalcalendar" would not resolve here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateAnnualFiscalCalendar : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateAppointment : TargetUpdate { }

    /// <summary>
    /// Needs the implicit public parameterless constructor for the serializer to create it on read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateAsyncOperation : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateBusinessTask : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateBusinessUnit : TargetUpdate { }

    /// <summary>
    /// The long compound name is still one XML type name, compared whole and case-sensitively.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateBusinessUnitNewsArticle : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateCalendar : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateCampaign : TargetUpdate { }

    /// <summary>
    /// TargetUpdateCampaignActivity and TargetUpdateCampaign are separate names; neither derives
    /// from the other.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateCampaignActivity : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateCampaignResponse : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateCompetitor : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateConstraintBasedGroup : TargetUpdate { }

    /// <summary>
    /// TargetUpdateContact and TargetUpdateContract differ by one letter, and each resolves only to
    /// its own class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateContact : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateContract : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateContractDetail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateContractTemplate : TargetUpdate { }

    /// <summary>
    /// Child elements a payload carries for this kind beyond TargetUpdate's members have no member
    /// here, so the serializer skips them on read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateCustomerOpportunityRole : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateCustomerRelationship : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateDiscount : TargetUpdate { }

    /// <summary>
    /// TargetUpdateDiscountType and TargetUpdateDiscount are matched by whole name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateDiscountType : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateDisplayString : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateDuplicateRule : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateDuplicateRuleCondition : TargetUpdate { }

    /// <summary>
    /// The wire name is "TargetUpdateDynamic"; it is not derived from the DynamicEntity name in the
    /// 2006 group.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateDynamic : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateEmail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateEquipment : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateFax : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateFixedMonthlyFiscalCalendar : TargetUpdate { }

    /// <summary>
    /// The TargetUpdateImport* kinds are six separate names; each must stay declared to be read as
    /// itself.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateImport : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateImportData : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateImportFile : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateImportJob : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateImportMap : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateIncident : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateIncidentResolution : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateInvoice : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateInvoiceDetail : TargetUpdate { }

    /// <summary>
    /// "IsvConfig" keeps this exact casing on the wire; the 2006 kind spells it "isvconfig", and
    /// the two never match each other.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateIsvConfig : TargetUpdate { }

    /// <summary>
    /// The KbArticle kinds use "Kb" in mixed case; "KB" would not resolve.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateKbArticle : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateKbArticleComment : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateKbArticleTemplate : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateLetter : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateList : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateMailMergeTemplate : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateMonthlyFiscalCalendar : TargetUpdate { }

    /// <summary>
    /// The TargetUpdateNew_ kinds keep "New_" with a capital N followed by the lowercase entity
    /// suffix; both parts are matched exactly.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_advisorycustomer : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_agent : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assessapplyform : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assessdetail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assessreport : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assessselectform : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assessselectionassetdetail : TargetUpdate { }

    /// <summary>
    /// TargetUpdateNew_asset, TargetUpdateNew_asset_adj and TargetUpdateNew_asset_init differ only
    /// in underscore suffixes, which are part of each name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_asset : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_asset_adj : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_asset_init : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assetdisposalpublicity : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assetdisposalpublicitycustomer : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assetdisposalpublicitydetails : TargetUpdate { }

    /// <summary>
    /// TargetUpdateNew_assetproject is distinct from the _cancel and details kinds that follow.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assetproject : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assetproject_cancel : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_assetprojectdetails : TargetUpdate { }

    /// <summary>
    /// The three autonumber kinds are separate names, each needing its own class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_autonumber : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_autonumberprefix : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_autonumberseq : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_bankaccount : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_city : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_conference : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_conferencedetail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_contract_exec : TargetUpdate { }

    /// <summary>
    /// The TargetUpdateNew_contractmanager* kinds are four names; none derives from another.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_contractmanager : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_contractmanager_second_account : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_contractmanager_second_partner : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_contractmanagerdetail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_country : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_debtor : TargetUpdate { }

    /// <summary>
    /// TargetUpdateNew_duplicatedetect and its _key kind are matched by whole name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_duplicatedetect : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_duplicatedetect_key : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_exchange_rate : TargetUpdate { }

    /// <summary>
    /// The TargetUpdateNew_flow* kinds each map their own name; the shortest is never matched as a
    /// prefix.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_flow : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_flowapprovalcrf : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_flowfieldedit : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_flowrole : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_flowsteps : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_hireagency : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_interestinvestor : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_issuelist : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_lawselect : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_lawselect_asset : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_merchantnotice : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_merchantnotice_asset : TargetUpdate { }

    /// <summary>
    /// TargetUpdateNew_partner and its suffixed kinds are separate names with no inheritance
    /// between them.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_partner : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_partner_dirty : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_partner_exam : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_partner_punish : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_partner_year_tax : TargetUpdate { }

    /// <summary>
    /// Capital P here, so the wire name is "TargetUpdateNew_Paymentdetails"; a payload written as
    /// "TargetUpdateNew_paymentdetails" does not map to this class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_Paymentdetails : TargetUpdate { }

    /// <summary>
    /// Spelled "PaymentManagement" with two capitals, unlike the other New_ kinds; the serializer
    /// keeps this exact casing.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_PaymentManagement : TargetUpdate { }

    /// <summary>
    /// Capital D in "receivablesDetails" is part of the wire name; "receivablesdetails" would not
    /// resolve here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_receivablesDetails : TargetUpdate { }

    /// <summary>
    /// "ReceivablesManagement" is capitalised at both words, and the wire name keeps that exact
    /// form.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_ReceivablesManagement : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_reportassetsdetail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_salesassetsdetail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_salesrequireapply : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_salesrequireapplydetail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_salesselect : TargetUpdate { }

    /// <summary>
    /// Declared before TargetUpdateNew_province, out of alphabetical order; declaration order has
    /// no effect on name mapping.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_selectmediumagency : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_province : TargetUpdate { }

    /// <summary>
    /// The three programereviewapplication kinds differ only by suffix and each resolves to its own
    /// class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_programereviewapplication : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_programereviewapplication_detail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_programereviewapplication_log : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_steproles : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_stepconditions : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_systemparameter : TargetUpdate { }

    /// <summary>
    /// Capital T in "Tendercustomer", where the 2006 kind is "new_tendercustomer"; the wire name
    /// keeps the capital.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateNew_Tendercustomer : TargetUpdate { }

    /// <summary>
    /// From here the names return to the built-in kinds, in mixed case under the 2007 namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateOpportunity : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateOpportunityClose : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateOpportunityProduct : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateOrderClose : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateOrganization : TargetUpdate { }

    /// <summary>
    /// "OrganizationUI" ends in two capitals; "OrganizationUi" would not resolve.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateOrganizationUI : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdatePhoneCall : TargetUpdate { }

    /// <summary>
    /// TargetUpdatePluginAssembly and TargetUpdatePluginType each need their own declaration to be
    /// read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdatePluginAssembly : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdatePluginType : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdatePriceLevel : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateProduct : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateProductPriceLevel : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateQuarterlyFiscalCalendar : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateQueue : TargetUpdate { }

    /// <summary>
    /// TargetUpdateQuote, TargetUpdateQuoteClose and TargetUpdateQuoteDetail are separate names
    /// that derive directly from TargetUpdate.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateQuote : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateQuoteClose : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateQuoteDetail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateRelationshipRole : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateRelationshipRoleMap : TargetUpdate { }

    /// <summary>
    /// The TargetUpdateReport* kinds are four names, each mapped to its own member-less class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateReport : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateReportCategory : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateReportEntity : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateReportVisibility : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateResourceSpec : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateRole : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSalesLiterature : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSalesLiteratureItem : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSalesOrder : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSalesOrderDetail : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSavedQuery : TargetUpdate { }

    /// <summary>
    /// The three SdkMessageProcessingStep kinds are matched whole; the shortest is never read as a
    /// longer one.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSdkMessageProcessingStep : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSdkMessageProcessingStepImage : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSdkMessageProcessingStepSecureConfig : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSemiAnnualFiscalCalendar : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateService : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateServiceAppointment : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSite : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSubject : TargetUpdate { }

    /// <summary>
    /// An element tagged TargetUpdateSystemUser becomes this class, so runtime type checks see it
    /// rather than the base.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateSystemUser : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateTask : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateTeam : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateTemplate : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateTerritory : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateTransactionCurrency : TargetUpdate { }

    /// <summary>
    /// "UoM" keeps its mixed casing on the wire; "TargetUpdateUom" would not resolve here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateUoM : TargetUpdate { }

    /// <summary>
    /// TargetUpdateUoMSchedule and TargetUpdateUoM are distinct names with the same "UoM" casing.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateUoMSchedule : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateUserQuery : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateWebWizard : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateWizardAccessPrivilege : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateWizardPage : TargetUpdate { }

    /// <summary>
    /// TargetUpdateWorkflow, TargetUpdateWorkflowDependency and TargetUpdateWorkflowLog are three
    /// separate names, matched whole.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateWorkflow : TargetUpdate { }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateWorkflowDependency : TargetUpdate { }

    /// <summary>
    /// The last kind here; like every one above it, it holds no members and only gives the
    /// serializer a name to map to a class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2007/WebServices")]
    public class TargetUpdateWorkflowLog : TargetUpdate { }

}

#pragma warning restore 1591
