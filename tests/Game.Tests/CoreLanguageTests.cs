/*
 * Checks Core's Language table: LoadConfig fills it from a tab-separated key/text file and then
 * runs its callback, DynamicAddLanguage merges more lines into it, and Trans resolves
 * "##"-prefixed keys and fills {argN} placeholders.
 */
using Core;
using Xunit;

namespace Game.Tests
{
    public class CoreLanguageTests
    {
        [Fact]
        public void Trans_LooksUpTheLoadedKeyAndFillsTheArguments()
        {
            using (var data = new CoreTestData())
            {
                // The 1001 line ends in \r\n, so the exact match on its text further down needs
                // that \r gone.
                string path = data.Write("languageIns.txt",
                    "// key\ttext\n1001\t正在加载 {arg0}/{arg1}\r\nBye\tGoodbye\n");
                bool loaded = false;

                Language.LoadConfig(path, () => loaded = true);

                Assert.True(loaded);
                Assert.Equal("正在加载 3/10", Language.Trans("##1001", 3, 10));
                Assert.Equal("Goodbye", Language.Trans("##Bye"));
                // A key with no entry comes back as given, prefix included.
                Assert.Equal("##Missing", Language.Trans("##Missing"));
                // Without "##" the string itself is the template; {arg0} and {arg1} take the
                // arguments in order.
                Assert.Equal("Lancer Lv.4", Language.Trans("{arg0} Lv.{arg1}", "Lancer", 4));
            }
        }

        [Fact]
        public void LoadConfig_ReplacesTheStrings_WhileDynamicAddLanguageAddsToThem()
        {
            using (var data = new CoreTestData())
            {
                Language.LoadConfig(data.Write("cn.txt", "Hello\t你好\nOnlyCn\t只有中文\n"), null);
                // Hello is overwritten and Extra is new.
                Language.DynamicAddLanguage("Extra\tadded\nHello\tHi\n");
                Assert.Equal("Hi", Language.Trans("##Hello"));
                Assert.Equal("added", Language.Trans("##Extra"));

                // A second load drops the first file's keys and the dynamically added ones.
                Language.LoadConfig(data.Write("en.txt", "Hello\tHello\n"), null);
                Assert.Equal("Hello", Language.Trans("##Hello"));
                Assert.Equal("##OnlyCn", Language.Trans("##OnlyCn"));
                Assert.Equal("##Extra", Language.Trans("##Extra"));
            }
        }
    }
}
