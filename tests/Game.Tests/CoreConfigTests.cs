/*
 * Tests the tab-separated table loader: CoreTestData points GAME_DATA_DIR at a temporary folder,
 * tables are written into it, and loading fills CoreTestArmsFactory so rows can be read back by
 * sid. A table starts with three header rows (field names, display names, types) followed by data
 * rows of quoted values, and each row's class column decides which row class is built.
 * CoreTestData must exist before any load so the variable is set, and its disposal restores the
 * variable and removes the files.
 */
using System;
using System.Globalization;
using System.IO;
using Core;
using Xunit;

// Config rows of the test table; like the game's, they live in the global namespace, where the
// loader finds a row's class by name.
public class CoreTestArmsFactory : ConfigFactory<CoreTestArmsFactory> { }

/// <summary>
/// Row class for the test tables; the tests expect the name, attack, costs, range and rates columns
/// to land in the matching t_ fields, and the p_speed column to end up in Speed.
/// </summary>
public class CoreTestArms : BaseConfig<CoreTestArms, CoreTestArmsFactory>
{
    protected string t_name;
    protected int t_attack;
    protected int[] t_costs;
    protected float t_range;
    protected double[] t_rates;
    private int _speed = -1;

    public string Name { get { return t_name; } }
    public int Attack { get { return t_attack; } }
    public int[] Costs { get { return t_costs; } }
    public float Range { get { return t_range; } }
    public double[] Rates { get { return t_rates; } }
    public int Speed { get { return _speed; } protected set { _speed = value; } }
    public bool Initialised { get; private set; }

    /// <summary>
    /// Called for entities from CreateEntity but, as the first test checks, not for the shared rows
    /// returned by GetConfig.
    /// </summary>
    public override void Init()
    {
        Initialised = true;
    }
}

/// <summary>
/// A row whose class column names CoreTestCavalry is built as this subclass while still being
/// stored and returned as CoreTestArms.
/// </summary>
public class CoreTestCavalry : CoreTestArms { }

namespace Game.Tests
{
    /// <summary>
    /// A data/ folder of the test's own, set up before the engine reads it and left after.
    /// </summary>
    sealed class CoreTestData : IDisposable
    {
        /// <summary>
        /// Captured at construction so Dispose can put back whatever value was set before,
        /// including none.
        /// </summary>
        readonly string previous = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        readonly string root = Path.Combine(Path.GetTempPath(), "CoreTestData" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The engine keeps loaded files by their path in data/, so each test's files get a folder
        /// of their own.
        /// </summary>
        public readonly string Folder = "t" + Guid.NewGuid().ToString("N");

        public CoreTestData()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", root);
        }

        /// <summary>
        /// Returns the path relative to the data root, e.g. "t&lt;guid&gt;/Arms.txt", which is the
        /// form the loaders take; the subfolder is created first.
        /// </summary>
        public string Write(string name, string text)
        {
            string path = Folder + "/" + name;
            string file = Path.Combine(root, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return path;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", previous);
            // Recursive, so the whole temporary tree goes, including every Folder written during
            // the test.
            Directory.Delete(root, true);
        }
    }

    public class CoreConfigTests
    {
        /// <summary>
        /// Field-name, display-name and type rows; p_speed has no plain matching field, and the
        /// test expects its value in Speed.
        /// </summary>
        const string Header =
            "sid\tclass\tname\tattack\tcosts\tp_speed\n" +
            "编号\t类\t名称\t攻击\t消耗\t速度\n" +
            "ushort\tstring\tstring\tint\tint[]\tint\n";

        [Fact]
        public void LoadAll_LoadsEveryListedTableIntoItsFactory()
        {
            using (var data = new CoreTestData())
            {
                // Data rows end in \r\n while the header uses \n; Lancer's empty costs "" is
                // expected to load as a null array.
                string table = data.Write("Arms.txt", Header +
                    "1\t\"CoreTestArms\"\t\"Pikeman\"\t\"12\"\t\"3,4\"\t\"5\"\r\n" +
                    "2\t\"CoreTestCavalry\"\t\"Lancer\"\t\"20\"\t\"\"\t\"9\"\r\n");
                // A line starting with //, a blank line, then factory name and table path; the
                // progress callback reports total 1 and loaded 1, so the first two lines are not
                // counted.
                string list = data.Write("TableList.txt",
                    "// factory\tpath\n\nCoreTestArmsFactory\t" + table + "\n");
                int total = -1, loaded = -1;

                SampleLoader.LoadAll(list, (t, n) => { total = t; loaded = n; });

                Assert.Equal(1, total);
                Assert.Equal(1, loaded);
                CoreTestArms pikeman = CoreTestArms.GetConfig(1);
                Assert.Equal("Pikeman", pikeman.Name);
                Assert.Equal(12, pikeman.Attack);
                Assert.Equal(new[] { 3, 4 }, pikeman.Costs);
                Assert.Equal(5, pikeman.Speed);
                Assert.False(pikeman.Initialised);

                CoreTestArms lancer = CoreTestArms.GetConfig(2);
                Assert.IsType<CoreTestCavalry>(lancer);
                Assert.Null(lancer.Costs);
                Assert.Equal(9, lancer.Speed);

                // CreateEntity gives a new object distinct from the cached row, with the same
                // values and Init already run.
                CoreTestArms entity = CoreTestArms.CreateEntity(1);
                Assert.NotSame(pikeman, entity);
                Assert.True(entity.Initialised);
                Assert.Equal("Pikeman", entity.Name);
            }
        }

        [Fact]
        public void Table_ReadsDecimalsWithAPointOnADeviceWhoseLocaleWritesAComma()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma; the test expects "2.5" and "0.75,1.5" to still
            // read as point decimals, and finally restores the culture even if an assertion fails.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var data = new CoreTestData())
                {
                    string table = data.Write("Arms.txt",
                        "sid\tclass\tname\trange\trates\n" +
                        "编号\t类\t名称\t射程\t倍率\n" +
                        "ushort\tstring\tstring\tfloat\tdouble[]\n" +
                        "1\t\"CoreTestArms\"\t\"Archer\"\t\"2.5\"\t\"0.75,1.5\"\n");

                    // Loads one table straight into the factory without a list file; the
                    // completion callback is not needed here.
                    ConfigFactory<CoreTestArmsFactory>.Instance.LoadSample(table, () => { });

                    CoreTestArms archer = CoreTestArms.GetConfig(1);
                    Assert.Equal(2.5f, archer.Range);
                    Assert.Equal(new[] { 0.75, 1.5 }, archer.Rates);
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Table_StopsAtARowWhoseClassIsUnknown_KeepingTheRowsBefore()
        {
            using (var data = new CoreTestData())
            {
                // Row 2 names a class that does not exist; row 1 is expected to load, rows 2 and 3
                // to be missing, and the completion callback to still run.
                string table = data.Write("Arms.txt", Header +
                    "1\t\"CoreTestArms\"\t\"Pikeman\"\t\"12\"\t\"3\"\t\"5\"\n" +
                    "2\t\"NoSuchArms\"\t\"Ghost\"\t\"1\"\t\"1\"\t\"1\"\n" +
                    "3\t\"CoreTestArms\"\t\"Archer\"\t\"8\"\t\"2\"\t\"6\"\n");
                bool done = false;

                ConfigFactory<CoreTestArmsFactory>.Instance.LoadSample(table, () => done = true);

                Assert.True(done);
                Assert.True(CoreTestArms.IsContainConfig(1));
                Assert.False(CoreTestArms.IsContainConfig(2));
                Assert.False(CoreTestArms.IsContainConfig(3));
            }
        }
    }
}
