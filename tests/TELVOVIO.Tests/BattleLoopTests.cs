using System;
using System.Collections.Generic;
using Xunit;

namespace TELVOVIO.Tests
{
    public class BattleLoopTests
    {
        // Runs one battle loop on the hero and the foe, with empty lists, on scripted input.
        private static void Fight(string loop, Stats ego, BadGuyStats foe, string[] lines)
        {
            List<object> args = new List<object> { ego, foe, new List<Potion>(), new List<Armor>(), new List<Weapon>(), new List<Shield>() };
            if (loop == "RunBattle")
            {
                args.Insert(3, 1); // one opponent
            }
            if (loop == "PlotBattle")
            {
                args.Add(false); // not the second quest
            }
            Script.Call(loop, lines, args.ToArray());
        }

        [Theory]
        [InlineData("PlotBattle", "fred", "flee")]
        [InlineData("HeisenBattle", "heisenberg", "flee")]
        [InlineData("GanonBattle", "ganon", "flee")]
        [InlineData("RunBattle", "fred", "tap out")]
        public void AFightGivesBackTheArmorClassOfDefendAndTheStance(string loop, string foeName, string leave)
        {
            // The stance, then a flee: a "Press ENTER" prompt eats a line, the next one leaves.
            Stats ego = Program.MakeHero();
            BadGuyStats foe = (BadGuyStats)Script.Invoke("FindStoryFoe", foeName);
            int foeArmorClass = foe.ArmorClass;
            Fight(loop, ego, foe, new[] { "fight defensively", Script.Times(30, leave) });
            Assert.Equal(12, ego.ArmorClass);
            Assert.Equal(foeArmorClass, foe.ArmorClass);

            // Defend until the fight ends: at 1 HP the foe's reply soon fells the hero. Ganon's
            // fight goes on past a fallen hero, so there Ganon is the one at 1 HP, and Jesse's
            // swing fells him in the round the hero defended.
            ego = Program.MakeHero();
            ego.CurrentHitPoints = 1;
            ego.ArmorClass = 1;
            foe = (BadGuyStats)Script.Invoke("FindStoryFoe", foeName);
            if (loop == "GanonBattle")
            {
                foe.CurrentHitPoints = 1;
                foe.ArmorClass = 1;
            }
            Fight(loop, ego, foe, new[] { Script.Times(100, "defend") });
            Assert.Equal(1, ego.ArmorClass);
        }
    }
}
