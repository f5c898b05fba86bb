/*
 * Taps through the views a player reaches from the main scene: the head photo prompts opened from
 * the player info view, and the mailbox's unit and mail rows. Each test queues a canned server
 * answer before the tap that sends the request. It then either reads back the request's bytes or
 * checks the text the view shows. Afterward it closes its windows and restores the player state it
 * changed.
 */
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Buttons that only a view's description wires, tapped as a player reaches them from the main scene.
    /// </summary>
    [Collection("Game")]
    public class ViewHandlersTests
    {
        /// <summary>
        /// Shared by every class of the "Game" collection.
        /// </summary>
        readonly GameFixture game;

        public ViewHandlersTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void HeadPhoto_TheSaveSendsTheHeadChosenFromThePlayerInfosHead()
        {
            // Kept so the head can be restored after the save changes it.
            string head = Player.Instance.HeadPhoto;
            GameFixture.TapMenu<HeadMenu>();
            game.RunFrames(2);
            // The head button opens the photo source prompt under CustomRoot, not WindowRoot.
            GameFixture.Click(UIManager.Instance.WindowRoot.GetComponentInChildren<PlayerInfoView>(), "headButton");
            game.RunFrames(2);
            // The system photo button opens the head photo prompt with one select item per head.
            GameFixture.Click(UIManager.Instance.CustomRoot.GetComponentInChildren<PhotoSourceSelectPrompt>(), "_uiSystemPhotoButton");
            game.RunFrames(2);
            CustomHeadPhotoPrompt prompt = UIManager.Instance.CustomRoot.GetComponentInChildren<CustomHeadPhotoPrompt>();
            // Some items have null Data, so the check guards the Sid lookup.
            Button general = prompt.GetComponentsInChildren<HeadPhotoSelectItem>().Single(i => i.Data != null && i.Data.Sid == 2).GetComponent<Button>();
            // The general's head is refused until the player has the general (hero 2).
            general.onClick.Invoke();
            // The name label keeps the first head's name, so the tap on head 2 was not applied.
            Assert.Equal("默认头像", prompt.transform.Find("_uiHeadName").GetComponent<Text>().text);
            Player.Instance.HeroMgr.AddHero(2);
            general.onClick.Invoke();
            Assert.Equal("将军头像", prompt.transform.Find("_uiHeadName").GetComponent<Text>().text);

            // The answer must be queued before Save sends the change request.
            game.Answer(NetChannels.Aliyun, RqtChangePlayerHeadPhoto.TYPE, b => b.WriteUInt8(0));
            GameFixture.Click(prompt, "_uiSaveButton");
            // Unity's overloaded == treats a destroyed component as null, so this waits for the
            // prompt to be destroyed.
            game.RunUntil(() => prompt == null);
            // Head 2, the default frame (1), no decoration (2).
            Assert.Equal("2|1|2", game.Request(NetChannels.Aliyun, RqtChangePlayerHeadPhoto.TYPE).ReadUTF8());
            // Restores the saved head.
            Player.Instance.UpdateHeadPhoto(head);
            ByteArray none = new ByteArray();
            none.WriteUInt8(0);
            none.Position = 0;
            // Re-reads the hero list from a buffer holding only a zero byte. Position is reset to
            // 0 after the write so the read starts at that byte.
            Player.Instance.HeroMgr.BytesRead(none);
            UIManager.Instance.CloseWindow(WINDOW_DEF.PlayerInfoWindow);
        }

        [Fact]
        public void HeadPhoto_ARefusedAlbumTokenLiftsTheMaskAndTellsTheCustomPhotoFailed()
        {
            GameFixture.TapMenu<HeadMenu>();
            game.RunFrames(2);
            GameFixture.Click(UIManager.Instance.WindowRoot.GetComponentInChildren<PlayerInfoView>(), "headButton");
            game.RunFrames(2);
            // The server refuses the album's upload token.
            game.Answer(NetChannels.Aliyun, RqtAliyunToken.TYPE, b => { b.WriteUInt8(0); b.WriteUTF8("{\"StatusCode\":\"403\"}"); });
            // The album button sends the token request that the queued answer refuses.
            GameFixture.Click(UIManager.Instance.CustomRoot.GetComponentInChildren<PhotoSourceSelectPrompt>(), "_uiAlbumButton");
            GameObject mask = UIManager.Instance.HintRoot.Find("Mask").gameObject;
            // The mask is up at once, before the refusal is processed.
            Assert.True(mask.activeSelf);

            game.RunUntil(() => !mask.activeSelf);
            game.RunFrames(2);
            // The failure message is searched for among every tip under HintRoot.
            Assert.Contains(UIManager.Instance.HintRoot.GetComponentsInChildren<TipsCoontrol>(),
                tip => tip.transform.Find("m_infoText").GetComponent<Text>().text == "自定义头像失败");
            UIManager.Instance.CloseWindow(WINDOW_DEF.PlayerInfoWindow);
        }

        [Fact]
        public void Mail_ARowOfTheMailboxsUnitOpensThatMail()
        {
            // No unread counts; then the system unit's one mail and its content.
            game.Answer(NetChannels.Mail, RqtGetAllUnreadCount.TYPE, b => { b.WriteUInt8(0); b.WriteInt32(0); b.WriteUInt16(0); });
            GameFixture.TapMenu<MailMenu>();
            // The mailbox lists its units only after the unread-count answer.
            game.RunUntil(() => UIManager.Instance.WindowRoot.GetComponentsInChildren<MailUnitItem>().Length > 0);
            // One mail, id 21, titled "Orders", is queued for the list request the unit's tap
            // sends.
            game.Answer(NetChannels.Mail, RqtMails.TYPE, b =>
            {
                b.WriteUInt8(0);
                b.WriteUInt8(1);
                b.WriteInt32(21); b.WriteInt32(1700000021); b.WriteBoolean(false); b.WriteUTF8("Orders"); b.WriteBoolean(false);
            });
            // Invokes the unit row's onClick directly for the unit with ID 2.
            UIManager.Instance.WindowRoot.GetComponentsInChildren<MailUnitItem>().Single(i => i.Unit.ID == 2).GetComponent<Button>().onClick.Invoke();
            // The list window shows one row per mail in the answer.
            game.RunUntil(() => UIManager.Instance.WindowRoot.GetComponentsInChildren<MailItem>().Length == 1);

            // The mail's info answer repeats id 21 and adds the content text the window must show.
            game.Answer(NetChannels.Mail, RqtMailInfo.TYPE, b =>
            {
                b.WriteUInt8(0);
                b.WriteInt32(21); b.WriteInt32(1700000021); b.WriteBoolean(true); b.WriteUTF8("Orders"); b.WriteUTF8("March at dawn."); b.WriteBoolean(false);
                b.WriteUInt16(0);
            });
            UIManager.Instance.WindowRoot.GetComponentInChildren<MailItem>().GetComponent<Button>().onClick.Invoke();
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.MailInfoWindow));
            game.RunFrames(2);
            Assert.Equal("March at dawn.", UIManager.Instance.GetTopWindow().transform.Find("m_infoTxt").GetComponent<Text>().text);
            // Closed in the reverse order of opening, then the mail state is reset.
            UIManager.Instance.CloseWindow(WINDOW_DEF.MailInfoWindow);
            UIManager.Instance.CloseWindow(WINDOW_DEF.MailListWindow);
            UIManager.Instance.CloseWindow(WINDOW_DEF.MailWindow);
            Player.Instance.MailMgr.Reset();
        }
    }
}
