using System;
using System.Linq;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The chapter missions in the chapter scene: the scout's strategies complete mission 1, the
    /// next mission's condition is fulfilled where its go leads, then its talk completes it.
    /// </summary>
    [Collection("Game")]
    public class ChapterMissionTests : ChapterTestsBase, IDisposable
    {
        public ChapterMissionTests(GameFixture game) : base(game)
        {
        }

        /// <summary>
        /// Back in the city, the hero at map 1's entrance, no mission completed.
        /// </summary>
        public new void Dispose()
        {
            if (!game.InMainScene())
            {
                GameFixture.Click(UIManager.Instance.Stage, "TopBarUI/BackButton");
                game.RunUntil(game.InMainScene, 900);
            }
            ChapterMapManager.Instance.SaveHeroLocation(1, new Vector2Int(2, 6));
            Player.Instance.ChapterMission.BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(0); d.WriteUInt16(0); }));
            base.Dispose();
        }

        [Fact]
        public void ScoutsStrategies_CompleteMission1_ThenMission2GoesToItsScreenTillThePushMeetsIt()
        {
            // Mission 1 as the server sends it, its gold strategy (2) met: 100 of 100. Its go
            // leads to the chapter scene, its name on the bar.
            Player.Instance.ChapterMission.BytesRead(GameFixture.Bytes(d => { d.WriteUInt16(0); d.WriteUInt16(1); d.WriteUInt8(1); d.WriteUInt16(2); d.WriteInt32(100); }));
            UIWindow missions = UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterMissionListWindow);
            game.RunFrames(2);
            GameFixture.Click(missions.GetComponentInChildren<ChapterMissionItem>(), "GoButton");
            game.RunUntil(() => game.Scenes.Last() == "ChapterScene", 900);
            game.RunFrames(2);
            Text name = UIManager.Instance.Stage.Find("TaskInfoButton/Name").GetComponent<Text>();
            Assert.Equal("探查敌情", name.text);

            // The scout offers the battle's strategy and gold's; the battle's opens the chapter hall.
            UIWindow talk = TalkToTheScout();
            Assert.Equal("前方有敌军斥候出没，请将军前往查看。", GameFixture.Text(talk, "m_contentTxt"));
            SessionAnswerItem[] answers = talk.transform.Find("m_vgroup").GetComponentsInChildren<SessionAnswerItem>();
            Assert.Equal(new[] { "末将领命！", "以100金币收买敌军斥候。" }, answers.Select(a => GameFixture.Text(a, "m_sessionTxt")));
            answers[0].GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            GameFixture.Click(Assert.IsType<ChapterHallWindow>(UIManager.Instance.GetTopWindow()), "backButton");
            game.RunFrames(2);

            // Gold's, met, is sent; the server's answer makes mission 2 current: player level 5,
            // at 2.
            game.Answer(NetChannels.Chapter, RqtChapterCompleteMission.TYPE, d => { d.WriteUInt8(0); d.WriteUInt16(2); d.WriteUInt8(1); d.WriteUInt16(3); d.WriteInt32(2); });
            answers[1].GetComponent<Button>().onClick.Invoke();
            game.RunUntil(() => !UIManager.Instance.IsOpen(WINDOW_DEF.ChapterSessionWindow));
            game.RunFrames(2);
            Assert.Equal(2, game.Request(NetChannels.Chapter, RqtChapterCompleteMission.TYPE).ReadUInt16());
            Assert.Equal("主公等级达到5级（2/5）", name.text);

            // Not met: its go opens the player's info, and the scout only sends the player there.
            GameFixture.Click(UIManager.Instance.Stage, "TaskInfoButton");
            game.RunFrames(2);
            GameFixture.Click(Assert.IsType<PlayerInfoWindow>(UIManager.Instance.GetTopWindow()), "backButton");
            game.RunFrames(2);
            talk = TalkToTheScout();
            Assert.Equal("主公等级须达到5级，请先提升等级再来。", GameFixture.Text(talk, "m_contentTxt"));
            talk.transform.Find("m_vgroup").GetComponentInChildren<SessionAnswerItem>().GetComponent<Button>().onClick.Invoke();
            game.RunFrames(2);
            Assert.False(UIManager.Instance.IsOpen(WINDOW_DEF.ChapterSessionWindow));

            // The server pushes level 5: the scout's talk completes the mission, none follows.
            game.Push(NetChannels.Server2Client, d => { d.WriteUInt8((byte)ServerMessageListener.PushType.ChapterMission); d.WriteUInt16(3); d.WriteInt32(5); });
            game.RunUntil(() => Player.Instance.ChapterMission.CurrentMission.IsSatisfy());
            talk = TalkToTheScout();
            Assert.Equal("主公已达5级，敌军闻风丧胆，此地可定！", GameFixture.Text(talk, "m_contentTxt"));
            game.Answer(NetChannels.Chapter, RqtChapterCompleteMission.TYPE, d => { d.WriteUInt8(0); d.WriteUInt16(0); });
            SessionAnswerItem answer = talk.transform.Find("m_vgroup").GetComponentInChildren<SessionAnswerItem>();
            Assert.Equal("遵命！", GameFixture.Text(answer, "m_sessionTxt"));
            answer.GetComponent<Button>().onClick.Invoke();
            game.RunUntil(() => !UIManager.Instance.IsOpen(WINDOW_DEF.ChapterSessionWindow));
            game.RunFrames(2);
            Assert.Equal(0, game.Request(NetChannels.Chapter, RqtChapterCompleteMission.TYPE).ReadUInt16());
            Assert.False(UIManager.Instance.Stage.Find("TaskInfoButton").gameObject.activeSelf);
        }

        /// <summary>
        /// Taps the tile below the scout (map 1's top right); the hero goes there and the scout's
        /// talk opens, tapped to show it whole.
        /// </summary>
        UIWindow TalkToTheScout()
        {
            ChapterMapContainer map = UIManager.Instance.Stage.GetComponentInChildren<ChapterMapContainer>();
            map.OnPointerClick(new PointerEventData() { position = map.transform.Find("m_content").TransformPoint(new Vector3(672, 416)) });
            game.RunUntil(() => UIManager.Instance.IsOpen(WINDOW_DEF.ChapterSessionWindow));
            game.RunFrames(2);
            UIWindow talk = UIManager.Instance.GetTopWindow();
            GameFixture.Click(talk, "m_touchMask");
            return talk;
        }
    }
}
