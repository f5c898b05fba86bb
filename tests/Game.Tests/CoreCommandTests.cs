/*
 * Exercises the process-wide command dispatcher: receivers register for command names with
 * priorities, one-shot flags or callbacks, and each test checks the exact sequence of calls
 * written to a shared log. Every test makes its own command name so listeners left registered by
 * earlier tests never hear it. Delayed and sleeping dispatches only progress when
 * PlayerLoop.RunFrame is driven, so those tests step frames with a fixed delta time and check the
 * log between steps.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using Xunit;

// The engine stand-in (player loop, time, scenes) and Core's dispatchers are process-wide, so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class CoreCommandTests
    {
        /// <summary>
        /// Listener that appends "name:cmd", plus "=firstArg" when arguments are given, to the
        /// shared log, then runs onCmd so a test can react to the call; for example "low" receiving
        /// cmd with 7 logs "low:&lt;cmd&gt;=7".
        /// </summary>
        class Receiver : ICmdReceiver
        {
            readonly string name;
            readonly List<string> log;
            public Action<string> onCmd;

            public Receiver(string name, List<string> log)
            {
                this.name = name;
                this.log = log;
            }

            public void HandlerCmd(string cmd, params object[] args)
            {
                // Logging happens before onCmd, so a throwing onCmd still leaves its entry, which
                // the throwing-listener test relies on.
                log.Add(name + ":" + cmd + (args.Length > 0 ? "=" + args[0] : ""));
                onCmd?.Invoke(cmd);
            }
        }

        /// <summary>
        /// Nothing is ever unregistered, so the GUID suffix ("N" format, no dashes) keeps each
        /// test's command apart from every registration made before it in the process.
        /// </summary>
        static string NewCmd(string name)
        {
            return name + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Frame time adds up across calls: three frames of 0.2 advance 0.6 seconds, which the
        /// async tests compare against their delays.
        /// </summary>
        static void RunFrames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++)
            {
                PlayerLoop.RunFrame(deltaTime);
            }
        }

        [Fact]
        public void Dispatch_RunsListenersByPriorityThenRegistrationOrder()
        {
            var log = new List<string>();
            string cmd = NewCmd("order");
            var normal1 = new Receiver("normal1", log);
            var highest = new Receiver("highest", log);
            var low = new Receiver("low", log);
            var normal2 = new Receiver("normal2", log);

            normal1.RegistCmd(cmd, false, CmdPriority.Normal);
            low.RegistCmd(cmd, false, CmdPriority.Low);
            highest.RegistCmd(cmd, false, CmdPriority.HIGHEST);
            normal2.RegistCmd(cmd);

            CMDCenter.DispatchCmd(cmd, 7);

            Assert.Equal(new[] { "highest:" + cmd + "=7", "normal1:" + cmd + "=7", "normal2:" + cmd + "=7", "low:" + cmd + "=7" }, log);
        }

        [Fact]
        public void Dispatch_OnlyOnceListenerIsRemovedAfterItsFirstCall()
        {
            var log = new List<string>();
            string cmd = NewCmd("once");
            var once = new Receiver("once", log);
            var always = new Receiver("always", log);
            once.RegistCmd(cmd, true);
            always.RegistCmd(cmd);

            CMDCenter.DispatchCmd(cmd);
            CMDCenter.DispatchCmd(cmd);

            Assert.Equal(new[] { "once:" + cmd, "always:" + cmd, "always:" + cmd }, log);
            // Once the one-shot listener has been removed, GetPriority reports Level_null for that
            // command.
            Assert.Equal(CmdPriority.Level_null, once.GetPriority(cmd));
        }

        [Fact]
        public void Dispatch_MadeDuringADispatchWaitsUntilThatDispatchHasEnded()
        {
            var log = new List<string>();
            string outer = NewCmd("outer");
            string inner = NewCmd("inner");
            var first = new Receiver("first", log);
            var second = new Receiver("second", log);
            var innerListener = new Receiver("inner", log);
            // first dispatches inner while outer is still being delivered; the expected log puts
            // inner after second (Lowest), so a nested dispatch is queued until the current one
            // finishes.
            first.onCmd = c => CMDCenter.DispatchCmd(inner);
            first.RegistCmd(outer, false, CmdPriority.FIRST);
            second.RegistCmd(outer, false, CmdPriority.Lowest);
            innerListener.RegistCmd(inner);

            CMDCenter.DispatchCmd(outer);

            Assert.Equal(new[] { "first:" + outer, "second:" + outer, "inner:" + inner }, log);
        }

        [Fact]
        public void Dispatch_AThrowingListenerDoesNotStopTheOthers()
        {
            var log = new List<string>();
            string cmd = NewCmd("throw");
            var thrower = new Receiver("thrower", log);
            // The throw comes after the log entry; the test expects DispatchCmd to return normally
            // and the LOW listener to still run.
            thrower.onCmd = c => throw new InvalidOperationException("listener failure");
            var after = new Receiver("after", log);
            thrower.RegistCmd(cmd, false, CmdPriority.HIGH);
            after.RegistCmd(cmd, false, CmdPriority.LOW);

            CMDCenter.DispatchCmd(cmd);

            Assert.Equal(new[] { "thrower:" + cmd, "after:" + cmd }, log);
        }

        [Fact]
        public void Dispatch_RegisteredCallbackIsUsedInsteadOfHandlerCmd()
        {
            var log = new List<string>();
            string cmd = NewCmd("callback");
            var receiver = new Receiver("handler", log);
            // The callback receives the dispatch arguments, and the log holds only "callback=x",
            // so HandlerCmd is not called for this registration.
            receiver.RegistCmd(cmd, args => log.Add("callback=" + args[0]));

            CMDCenter.DispatchCmd(cmd, "x");

            Assert.Equal(new[] { "callback=x" }, log);
        }

        [Fact]
        public void AsyncCmd_IsDispatchedOnceItsDelayHasPassed()
        {
            var log = new List<string>();
            string cmd = NewCmd("async");
            new Receiver("r", log).RegistCmd(cmd);

            // With a 0.5 delay, two frames of 0.2 (0.4 elapsed) deliver nothing, the third (0.6)
            // delivers it, and three more frames prove it fires just once.
            CMDCenter.DispatchAsynCmd(cmd, 0.5, "late");
            RunFrames(2, 0.2f);
            Assert.Empty(log);

            RunFrames(1, 0.2f);
            Assert.Equal(new[] { "r:" + cmd + "=late" }, log);

            RunFrames(3, 0.2f);
            Assert.Single(log);
        }

        [Fact]
        public void AsyncCmd_RevokedBeforeItsDelayIsNeverDispatched()
        {
            var log = new List<string>();
            string revoked = NewCmd("revoked");
            string kept = NewCmd("kept");
            var receiver = new Receiver("r", log);
            receiver.RegistCmd(revoked);
            receiver.RegistCmd(kept);

            CMDCenter.DispatchAsynCmd(revoked, 0.3);
            CMDCenter.DispatchAsynCmd(kept, 0.3);
            // Revoked by name before any frame runs; four frames reach 0.8, well past both delays,
            // yet only kept arrives.
            CMDCenter.RevokeAsynCmd(revoked);
            RunFrames(4, 0.2f);

            Assert.Equal(new[] { "r:" + kept }, log);
        }

        [Fact]
        public void Sleep_HoldsDispatchesUntilAwakeAndTheNextFrame()
        {
            var log = new List<string>();
            string cmd = NewCmd("sleep");
            new Receiver("r", log).RegistCmd(cmd);

            // Awake is in finally so a failed assertion cannot leave the shared dispatcher asleep
            // for the tests that follow.
            CMDCenter.Sleep();
            try
            {
                CMDCenter.DispatchCmd(cmd);
                RunFrames(2, 0.1f);
                Assert.Empty(log);
            }
            finally
            {
                CMDCenter.Awake();
            }

            // One frame after Awake the held dispatch has been delivered.
            RunFrames(1, 0.1f);
            Assert.Equal(new[] { "r:" + cmd }, log);
        }
    }
}
