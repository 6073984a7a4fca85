/*
 * Checks client settings and serialization without calling any service. Two tests open the example
 * App.config through an ExeConfigurationFileMap and require every web-service URL to name host
 * 127.0.0.1. The third round-trips derived CRM types through XmlSerializer under their base types,
 * which works only if each base declares its derived kinds.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Xunit;
using Crm = ZalvoVo.Crm.Common.MsCrm;

namespace Clients.Tests
{
    /// <summary>The rules parts 001–014 hold apart from the calls.</summary>
    public class RuleTests
    {
        // Each web-service address that a part's settings class reads: the example's App.config gives it under
        // the same section and name, on this machine. (Read as a file: inside the test host, System.Web's
        // configuration takes over once a proxy is made, and it does not see a test assembly's config.)
        [Theory]
        [InlineData("WebApplication1.Properties.Settings, WebApplication1")]
        [InlineData("SRPartnerInterface.Properties.Settings, SRPartnerInterface.Properties")]
        [InlineData("Microsoft.SqlServer.InternalTools.Aurel.Server.Properties.Settings, Microsoft.SqlServer.InternalTools.Aurel.Server")]
        public void Settings_ExampleConfigPointsEachServiceUrlAtThisMachine(string typeName)
        {
            // throwOnError true makes a misspelled or unloadable type fail the case at once, where
            // it would otherwise give null.
            Type type = Type.GetType(typeName, true);
            Configuration config = ExampleConfig();
            var section = (ClientSettingsSection)config.GetSection("applicationSettings/" + type.FullName);
            Assert.NotNull(section);
            // Only properties marked SpecialSetting.WebServiceUrl are checked, and other settings
            // may hold anything. An empty set fails the next assert, so a settings class with no
            // service URL is caught.
            var urls = type.GetProperties().Where(p => p.GetCustomAttributes(typeof(SpecialSettingAttribute), false)
                .Cast<SpecialSettingAttribute>().Any(a => a.SpecialSetting == SpecialSetting.WebServiceUrl)).ToArray();
            Assert.NotEmpty(urls);
            foreach (PropertyInfo p in urls)
            {
                SettingElement setting = section.Settings.Get(p.Name);
                Assert.True(setting != null, p.Name + " is not in the config");
                Assert.Equal("127.0.0.1", new Uri(setting.Value.ValueXml.InnerText).Host);
            }
        }

        [Fact]
        public void RegBbs_ExampleConfigGivesTheAppSettingsKeyTheProxyReads()
        {
            // The null-conditional gives null for a missing key, and new Uri(null) then throws,
            // which fails the test.
            string value = ExampleConfig().AppSettings.Settings["SynWebProject.regbbs.RegBbsUserinfoService"]?.Value;
            Assert.Equal("127.0.0.1", new Uri(value).Host);
        }

        static Configuration ExampleConfig()
        {
            // The path is resolved against ServicesHost.Root, so the test needs that root to hold
            // the examples folder.
            var map = new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(ServicesHost.Root, "examples/Clients/App.config") };
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }

        [Fact]
        public void Crm_SerializersOfTheBasesCarryEachKindByName()
        {
            var entities = new XmlSerializer(typeof(Crm.BusinessEntity[]));
            var text = new StringWriter();
            entities.Serialize(text, new Crm.BusinessEntity[] { new Crm.account(), new Crm.contact() });
            // XmlSerializer writes the runtime type of an element typed as the base as a prefixed
            // xsi:type attribute. Reading that attribute back recreates account and contact in
            // their original order.
            Assert.Matches("xsi:type=\"\\w+:account\"", text.ToString());
            var back = (Crm.BusinessEntity[])entities.Deserialize(new StringReader(text.ToString()));
            Assert.IsType<Crm.account>(back[0]);
            Assert.IsType<Crm.contact>(back[1]);

            var updates = new XmlSerializer(typeof(Crm.TargetUpdate));
            text = new StringWriter();
            updates.Serialize(text, new Crm.TargetUpdateAccount());
            // The serialized TargetUpdateAccount must come back as itself, not as the base
            // TargetUpdate.
            Assert.IsType<Crm.TargetUpdateAccount>(updates.Deserialize(new StringReader(text.ToString())));
        }
    }
}
