using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// An award icon that is a hero the player does not own opens the hero's preview at its
    /// maximum.
    /// </summary>
    [Collection("Game")]
    public class AwardPreviewTests
    {
        readonly GameFixture game;

        public AwardPreviewTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void GiftHero_ItsIconTappedOpensThePreviewAtItsMaximum()
        {
            int logStart = game.Logs.Count;
            // A gift pack of hero 1, as the server's gift list gives it: the hero in its award.
            Player.Instance.PayGiftManager.ReadByte(GameFixture.Bytes(d => d.WriteUInt8(1)
                .WriteUInt16(1).WriteUInt8(0).WriteUInt16(500).WriteUInt8(3).WriteUTF8("").WriteUTF8("").WriteUTF8("")
                .WriteUInt16(1).WriteUInt16(0).WriteInt32(0).WriteUInt8(0).WriteUInt16(0).WriteUInt16(0).WriteUInt16(0)
                .WriteUInt8(0).WriteUInt8(0).WriteInt32(0x20000).WriteUInt8(1).WriteUInt16(1)
                .WriteInt32(ServerDateSync.Instance.ServerUTC + 3600)));
            try
            {
                MainScene.Instance.transform.Find("uiUiContainer/ActivityGroup/btnGift").GetComponent<Button>().onClick.Invoke();
                game.RunFrames(2);
                PayGiftItem item = UIManager.Instance.GetTopWindow().GetComponentInChildren<PayGiftItem>();
                GameFixture.Click(item, "icon");
                game.RunFrames(2);
                UIWindow preview = UIManager.Instance.GetTopWindow();
                Assert.IsType<HeroPreviewWindow>(preview);
                // At its maximum: level 60 (defense 640 of its level row), quality 40 (army 500
                // for each of the three soldier types).
                Assert.EndsWith("Lv.60", GameFixture.Text(preview, "m_name"));
                Assert.Equal("防御力 640", GameFixture.Text(preview, "m_defense"));
                Assert.Equal("带兵量 1,500", GameFixture.Text(preview, "m_soldier"));
            }
            finally
            {
                UIManager.Instance.CloseAllWindows();
                Player.Instance.PayGiftManager.ReadByte(GameFixture.Bytes(d => d.WriteUInt8(0)));
                game.RunFrames(2);
            }
            Assert.DoesNotContain(game.Logs.Skip(logStart), l => l.StartsWith("Exception"));
        }

    }
}
