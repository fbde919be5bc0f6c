/*
 * Tests that load weapon and unit definitions from XML into the shared DataConfiguration
 * singleton, look them up by type, and write a loaded record back to XML. Each load writes the
 * definitions to a fresh temp folder. Units refer to weapons by type, and the loader resolves
 * those to the loaded weapon objects. Console output during loading is captured so that logged
 * duplicates can be checked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Skyhook.Resources.Datas;
using Skyhook.Resources.Datas.Serializations;
using Skyhook.Xml;
using Xunit;

namespace Skyhook.Tests
{
    public class DataTests
    {
        /// <summary>
        /// Shared by every test in the class. The static constructor registers each type once,
        /// under the XML element name that marks its records.
        /// </summary>
        static readonly DataConfiguration Configuration = DataConfiguration.Instance;

        static DataTests()
        {
            Configuration.RegisterType<WeaponData>("weapon");
            Configuration.RegisterType<UnitData>("unit");
        }

        /// <summary>
        /// The type attribute is the key that references and GetData use.
        /// </summary>
        const string Weapons = @"<data>
  <weapon type=""sword"" damage=""7"" name=""blade"" ranged=""false""/>
  <weapon type=""bow"" damage=""4"" name=""longbow"" ranged=""true""/>
</data>";

        /// <summary>
        /// The first knight covers most field kinds: a list with an empty item, single and list
        /// references, child value nodes, repeated nodes, typed effects and a point without y. The
        /// second knight repeats a type, and the last unit has no type at all.
        /// </summary>
        const string Units = @"<data>
  <unit type=""knight"" hp=""30"" tags=""melee,,heavy"" weapon=""sword"" spares=""bow,sword"">
    <speed value=""3""/>
    <ability name=""charge"" level=""2""/>
    <ability name=""guard"" level=""1""/>
    <effect type=""burn"" power=""5""/>
    <effect type=""freeze"" power=""2""/>
    <portrait file=""knight.png""/>
    <path><point x=""1"" y=""2""/><point x=""3""/></path>
  </unit>
  <unit type=""knight"" hp=""99""/>
  <unit type=""scout"" hp=""12""/>
  <unit hp=""5""/>
</data>";

        /// <summary>
        /// The files go into different subfolders, so loading from the root must search below it.
        /// </summary>
        static string WriteDefinitions()
        {
            string folder = TestFolder.Create();
            Directory.CreateDirectory(Path.Combine(folder, "weapons"));
            Directory.CreateDirectory(Path.Combine(folder, "units", "land"));
            File.WriteAllText(Path.Combine(folder, "weapons", "weapons.xml"), Weapons);
            File.WriteAllText(Path.Combine(folder, "units", "land", "units.xml"), Units);
            return folder;
        }

        /// <summary>
        /// Console output goes to a StringWriter during loading and is restored in finally even if
        /// loading throws, so the log of skipped records can be read.
        /// </summary>
        static UnitData LoadKnight(out string log)
        {
            var output = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                Configuration.LoadFromPath(WriteDefinitions());
            }
            finally
            {
                Console.SetOut(output);
            }
            log = writer.ToString();
            return Configuration.GetData<UnitData>("knight");
        }

        [Fact]
        public void DefinitionsLoadFromFoldersWithReferences()
        {
            string log;
            var knight = LoadKnight(out log);
            var sword = Configuration.GetData<WeaponData>("sword");
            var bow = Configuration.GetData<WeaponData>("bow");

            Assert.Equal(7, sword.Damage);
            Assert.Equal("blade", sword.Name);
            Assert.False(sword.Ranged);
            Assert.True(bow.Ranged);
            // Two units: the first knight and the scout.
            Assert.Equal(2, Configuration.GetDataCollection<UnitData>().Values.Length);

            // The second knight and the unit without a type are logged; the first knight is kept.
            Assert.Equal(30, knight.HitPoints);
            Assert.Contains("knight", log);
            Assert.Equal(3, knight.Speed);
            // The empty item between the two commas is dropped.
            Assert.Equal(new[] { "melee", "heavy" }, knight.Tags);
            // The weapon attribute holds a type, which is resolved to the loaded object itself.
            Assert.Same(sword, knight.Weapon);
            Assert.Equal(new[] { bow, sword }, knight.Spares);
            Assert.Equal(new[] { "charge", "guard" }, knight.Abilities.ConvertAll(a => a.Name));
            Assert.Equal(2, knight.Abilities[0].Level);
            Assert.IsType<Burn>(knight.Effects[0]);
            Assert.IsType<Freeze>(knight.Effects[1]);
            Assert.Equal(2, knight.Effects[1].Power);
            Assert.Equal("knight.png", knight.Portrait.File);
            // The missing y reads as 0.
            Assert.Equal(new[] { new Point(1, 2), new Point(3, 0) }, knight.Path);

            var scout = Configuration.GetData<UnitData>("scout");
            // Missing nodes and attributes leave the defaults, 0 and null.
            Assert.Equal(0, scout.Speed);
            Assert.Null(scout.Weapon);
            Assert.Null(scout.Portrait);
            // An unknown type gives null rather than an exception.
            Assert.Null(Configuration.GetData<UnitData>("dragon"));
        }

        [Fact]
        public void DefinitionsLoadFromOneDocument()
        {
            string file = Path.Combine(TestFolder.Create(), "extra.xml");
            // The second weapon has no type, and the axe is still loaded.
            File.WriteAllText(file, "<data><weapon type=\"axe\" damage=\"9\"/><weapon damage=\"1\"/></data>");

            Configuration.LoadFromDocument<WeaponData>(file);

            Assert.Equal(9, Configuration.GetData<WeaponData>("axe").Damage);
        }

        [Fact]
        public void SerializedRecordReadsBackEqual()
        {
            string log;
            var knight = LoadKnight(out log);
            var document = new XmlDocument();

            // Writes the knight as a unit node and reads it into a new record, so every field
            // checked below must survive both directions.
            XmlNode node = new DataSerialize<UnitData>("unit").CreateXmlNodeFromData(knight, document);
            var copy = new UnitData();
            XmlSerialize.Deserialize(node, copy);

            Assert.Equal("knight", node.Attributes["type"].Value);
            Assert.Equal(knight.HitPoints, copy.HitPoints);
            Assert.Equal(knight.Speed, copy.Speed);
            Assert.Equal(knight.Tags, copy.Tags);
            // References are written as the weapon's type and resolve again to the same object.
            Assert.Same(knight.Weapon, copy.Weapon);
            Assert.Equal(knight.Spares, copy.Spares);
            Assert.Equal(knight.Abilities.ConvertAll(a => a.Name + a.Level), copy.Abilities.ConvertAll(a => a.Name + a.Level));
            Assert.Equal(knight.Portrait.File, copy.Portrait.File);
            Assert.Equal(knight.Path, copy.Path);

            // With alwaysadd an empty value is written too: null as an empty attribute.
            node.AddAttributeAndSetValue("title", (string)null, true);
            Assert.Equal("", node.Attributes["title"].Value);

            // UnitEffect is marked [XmlNodeName("effect")]: written and found under that name.
            Assert.Equal(2, node.SelectNodes("effect").Count);
            Assert.Equal(knight.Effects.ConvertAll(e => e.GetType()), copy.Effects.ConvertAll(e => e.GetType()));
            Assert.Equal(knight.Effects.ConvertAll(e => e.Power), copy.Effects.ConvertAll(e => e.Power));
        }
    }
}
