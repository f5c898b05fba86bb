/*
 * Tests how RichText turns markup into quads and hyperlinks, and how a tap finds a hyperlink.
 * Every test builds its text with NewRichText, so all share a manager that holds one 64 by 32
 * template. The parse tests call CustomElementParser.ParseText and check the returned text and the
 * ElementInfo list it fills, in order of appearance. Malformed markup must come back unchanged and
 * add no elements.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class CoreRichTextTests
    {
        /// <summary>
        /// The manager's list holds one template, reached by index 0 in markup, and one empty pool
        /// slot; fontSize 20 is the quad size the last test expects for an unknown template.
        /// </summary>
        static RichText NewRichText(out RichTextElementManager manager)
        {
            var template = new GameObject("Element");
            template.AddComponent<RectTransform>().sizeDelta = new Vector2(64, 32);
            var element = template.AddComponent<RichTextElement>();

            manager = new GameObject("Elements").AddComponent<RichTextElementManager>();
            manager._list = new[] { element };
            manager._poolList = new GameObjectPool[1];

            var go = new GameObject("RichText");
            go.AddComponent<RectTransform>();
            var text = go.AddComponent<RichText>();
            text.RichTextElementManager = manager;
            text.fontSize = 20;
            return text;
        }

        [Fact]
        public void ParseText_ReplacesElementsAndHyperlinksAndListsThem()
        {
            RichTextElementManager manager;
            RichText text = NewRichText(out manager);
            var elements = new List<RichText.ElementInfo>();

            // "[^0]" takes the template's height 32 as quad size, and "height=20" makes it 20;
            // "[^-1|text$params]" is a hyperlink, and only its text stays in the output.
            string parsed = CustomElementParser.ParseText("攻击[^0]力[^0|height=20] [^-1|详情$sid=5]!", elements, text, manager);

            Assert.Equal("攻击<quad size=32 x=0 y=0 width=2 height=1/>力<quad size=20 x=0 y=0 width=2 height=1/> 详情!", parsed);
            Assert.Equal(3, elements.Count);
            var first = Assert.IsType<RichText.PrefabInfo>(elements[0]);
            Assert.Equal(0, first.TemplateIndex);
            // A prefab with no "|" part keeps ParamsString null.
            Assert.Null(first.ParamsString);
            var second = Assert.IsType<RichText.PrefabInfo>(elements[1]);
            Assert.Equal("height=20", second.ParamsString);
            var link = Assert.IsType<RichText.HyperlinkInfo>(elements[2]);
            Assert.Equal("详情", link.Content);
            Assert.Equal("sid=5", link.ParamsString);
        }

        [Fact]
        public void TappingTheSecondHyperlinkFiresIt()
        {
            RichTextElementManager manager;
            RichText text = NewRichText(out manager);
            text.rectTransform.sizeDelta = new Vector2(80, 20);
            // The two links leave four drawn characters, "abcd".
            text.text = "[^-1|ab$x][^-1|cd$y]";
            // The engine draws the text: a font is set and the mesh is built, one fontSize per character.
            typeof(UnityEngine.UI.Text).GetField("m_Font", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(text, new Font());
            // OnPopulateMesh is non-public and is invoked here so that the links have positions
            // before the click.
            typeof(RichText).GetMethod("OnPopulateMesh", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(text, new object[] { new UnityEngine.UI.VertexHelper() });
            string tapped = null;
            // The handler keeps the ParamsString of whichever link is tapped.
            text.HyperlinkEvent += link => tapped = link.ParamsString;

            // "c" is the third character, x 0 to 20 in the 80-wide text centred on its pivot.
            text.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left, position = new Vector2(10, 0) });

            // "y" belongs to the second link, so the hit went to "cd" and not "ab".
            Assert.Equal("y", tapped);
        }

        /// <summary>
        /// Each case breaks the form: no numeric index, no closing bracket, no index before "|", no
        /// "$" part, no text before "$", or nothing after "|".
        /// </summary>
        [Theory]
        [InlineData("[^x]")]
        [InlineData("a[^12")]
        [InlineData("[^|3]")]
        [InlineData("[^-1|no end]")]
        [InlineData("[^-1|$p]")]
        [InlineData("[^0|]")]
        public void ParseText_KeepsMalformedMarkupAsPlainText(string markup)
        {
            RichTextElementManager manager;
            RichText text = NewRichText(out manager);
            var elements = new List<RichText.ElementInfo>();

            Assert.Equal(markup, CustomElementParser.ParseText(markup, elements, text, manager));
            Assert.Empty(elements);
        }

        [Fact]
        public void ParseText_UnknownTemplateTakesOneFontSizeAndEmojiBecomeQuads()
        {
            RichTextElementManager manager;
            RichText text = NewRichText(out manager);
            var elements = new List<RichText.ElementInfo>();
            // The sprite is registered under the emoji's code point so that the character parses
            // into a quad.
            EmojisElementManager.Instance.AddEmoji("1f600", Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero));

            string parsed = CustomElementParser.ParseText("[^7|a=1]x\U0001F600", elements, text, manager);

            // Index 7 has no template but still yields a PrefabInfo, and both quads take fontSize
            // 20.
            Assert.Equal("<quad size=20/>x<quad size=20/>", parsed);
            Assert.Equal(7, Assert.IsType<RichText.PrefabInfo>(elements[0]).TemplateIndex);
            Assert.Equal(RichText.ElementType.Emoji, elements[1].Type);
        }
    }
}
