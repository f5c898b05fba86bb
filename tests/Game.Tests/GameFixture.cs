using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core;
using GameServer;
using Host;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The program as the host starts it, once for the tests of the "Game" collection (the engine
    /// can start it once per process): the servers' stand-in in this process, the game from Main
    /// through login into the main scene.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public readonly List<string> Scenes = new List<string>();
        public readonly List<string> Logs = new List<string>();

        readonly AccountServer account;
        readonly PlayerData player;
        readonly int gamePort;
        GamePacketServer game;

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
            Application.logMessageReceived += (text, stack, type) => Logs.Add(type + ": " + text + (type == LogType.Exception ? "\n" + stack : ""));
            SceneManager.sceneLoaded += (scene, mode) => Scenes.Add(scene.name);

            // As Launcher.StartServers, with the two servers apart so that a test can close the game's.
            JsonData cfg = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.dataPath, LoadUtils.AppCfgUrl)));
            player = PlayerData.Load(Path.Combine(Application.dataPath, "GameServer", "player.json"));
            StartGameServer();
            gamePort = game.Port;
            account = new AccountServer(new Uri((string)cfg["ServerInfoGetUrl"]).Port, player, gamePort);

            Launcher.Start();
            RunUntil(InMainScene, 1200);
            RunFrames(30);
            SkipTutorial();
        }

        /// <summary>
        /// Skips the forced tutorial that a new player's login starts, as a player does: taps away
        /// the welcome (its step saved) and the next step's words, taps the screen the arrow
        /// dims six times and confirms the offer to skip.
        /// </summary>
        public void SkipTutorial()
        {
            Answer(NetChannels.PlayerInfo, RqtForceGuide.TYPE, d => d.WriteUInt8(0));
            for (int i = 0; i < 2; i++)
            {
                RunUntil(() => UIManager.Instance.PromptRoot.GetComponentInChildren<ForceGuideDialogue>() != null);
                RunFrames(1);
                UIManager.Instance.PromptRoot.GetComponentInChildren<ForceGuideDialogue>().GetComponent<Button>().onClick.Invoke();
            }
            ForceGuideArrow arrow = null;
            RunUntil(() => (arrow = UIManager.Instance.CustomRoot.GetComponentInChildren<ForceGuideArrow>()) != null);
            RunFrames(1);
            for (int i = 0; i < 6; i++)
            {
                arrow.transform.Find("mask_top").GetComponent<Button>().onClick.Invoke();
            }
            RunFrames(1);
            Answer(NetChannels.PlayerInfo, RqtSkipGuide.TYPE, d => d.WriteUInt8(0));
            Click(Prompt(), "confirmBtn");
            RunUntil(() => arrow == null);
        }

        /// <summary>
        /// Gives the player back the troops, heroes and hero equipment of the login.
        /// </summary>
        public void LoginArmy()
        {
            ByteArray data = Bytes(d => { LoginEncoder.WriteTroops(d, player); LoginEncoder.WriteHeroes(d, player); LoginEncoder.WriteEquips(d, player); });
            Player.Instance.BattalionMgr.TroopsBytesRead(data);
            Player.Instance.HeroMgr.BytesRead(data);
            Player.Instance.EquipMgr.BytesRead(data);
        }

        /// <summary>
        /// Gives the player back the missions of the login.
        /// </summary>
        public void LoginMissions()
        {
            Player.Instance.MissionMgr.ReadMission(Bytes(d => LoginEncoder.WriteMissions(d, player)));
        }

        public bool InMainScene()
        {
            return UIManager.Instance.IsScene(SCENE_DEF.MainScene) && Scenes.Count > 0 && Scenes[Scenes.Count - 1] == "MainScene";
        }

        public void StartGameServer()
        {
            game = new GamePacketServer(gamePort, player, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        }

        public void StopGameServer()
        {
            game.Stop();
        }

        /// <summary>
        /// The test plays the server's part for the next request of that channel and type: write
        /// gets the reply after the type byte, result code first.
        /// </summary>
        public void Answer(NetChannels channel, byte type, Action<ByteArray> write)
        {
            game.Answer((short)channel, type, Body(write));
        }

        /// <summary>
        /// What the last request of that channel and type that a test answered carried after its
        /// type byte, to read in the order its Encode wrote it.
        /// </summary>
        public ByteArray Request(NetChannels channel, byte type)
        {
            return game.Request((short)channel, type);
        }

        /// <summary>
        /// The server pushes a message on that channel; write gets its body.
        /// </summary>
        public void Push(NetChannels channel, Action<ByteArray> write)
        {
            game.Push((short)channel, Body(write));
        }

        /// <summary>
        /// What write writes, to read from its start.
        /// </summary>
        public static ByteArray Bytes(Action<ByteArray> write)
        {
            ByteArray data = new ByteArray();
            write(data);
            data.Position = 0;
            return data;
        }

        static byte[] Body(Action<ByteArray> write)
        {
            ByteArray body = Bytes(write);
            byte[] bytes = new byte[body.Length];
            Buffer.BlockCopy(body.Bytes(), 0, bytes, 0, body.Length);
            return bytes;
        }

        public void RunFrames(int count)
        {
            Launcher.RunFrames(count);
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after maxFrames.
        /// </summary>
        public void RunUntil(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return;
                }
                Launcher.RunFrames(1);
            }
            throw new TimeoutException("not reached in " + maxFrames + " frames; log:\n" + string.Join("\n", Logs));
        }

        /// <summary>
        /// The newest prompt the game shows, or null.
        /// </summary>
        public PromptPop Prompt()
        {
            PromptPop[] prompts = UIManager.Instance.PromptRoot == null ? new PromptPop[0] : UIManager.Instance.PromptRoot.GetComponentsInChildren<PromptPop>();
            return prompts.Length == 0 ? null : prompts[prompts.Length - 1];
        }

        /// <summary>
        /// The text that the Text at that path under the component shows.
        /// </summary>
        public static string Text(Component owner, string path)
        {
            return owner.transform.Find(path).GetComponent<Text>().text;
        }

        /// <summary>
        /// Fails if the game logged a line of one of those kinds since the log held that many.
        /// </summary>
        public void NotLogged(int since, params string[] kinds)
        {
            string[] found = Logs.Skip(since).Where(l => kinds.Any(l.StartsWith)).ToArray();
            Assert.True(found.Length == 0, string.Join("\n", found));
        }

        /// <summary>
        /// Clicks the button that the component's field of that name refers to, as a player would.
        /// </summary>
        public static void Click(Component owner, string buttonField)
        {
            owner.transform.Find(buttonField).GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>
        /// The bag's tip of that prop, tapped in the bag from the main screen's menu.
        /// </summary>
        public PropTipItem BagTip(ushort prop)
        {
            TapMenu<BagMenu>();
            RunFrames(4);
            UIManager.Instance.WindowRoot.GetComponentsInChildren<PropItem>().Single(i => i.Prop != null && i.Prop.Sid == prop).GetComponent<Button>().onClick.Invoke();
            RunFrames(2);
            return UIManager.Instance.WindowRoot.GetComponentInChildren<PropTipItem>();
        }

        /// <summary>
        /// Types the text into the input that the component's field of that name refers to and
        /// leaves the field, as a player would.
        /// </summary>
        public static void Type(Component owner, string inputField, string text)
        {
            InputField input = owner.transform.Find(inputField).GetComponent<InputField>();
            input.text = text;
            input.onEndEdit.Invoke(text);
        }

        /// <summary>
        /// Taps the main screen's menu of that kind on its menu button, as a player would.
        /// </summary>
        public static void TapMenu<T>() where T : BaseMenu
        {
            MainScene.Instance.GetComponentInChildren<T>().transform.Find("m_menuBtn").GetComponent<Clickable>().OnPointerClick(null);
        }

        public void Dispose()
        {
            account.Stop();
            game.Stop();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
