/*
 * Tests the four battle loops, PlotBattle, HeisenBattle, GanonBattle and RunBattle, by calling
 * them through Script on scripted console input and searching what they print. Fight builds the
 * argument list each loop expects from the hero, the foe and a loose set of items sorted by type.
 * AttackUntil is an input that reads the output so far and answers "attack" until a pattern shows
 * up. The tests cover armor class after a stance or defend, finding a vial by its typed name,
 * swapping two-handed weapons, and the size of Heisenberg's plain hits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TELVOVIO.Tests
{
    public class BattleLoopTests
    {
        // Runs one battle loop on the hero and the foe, with the items in their lists, on scripted
        // input.
        private static string Fight(string loop, Stats ego, BadGuyStats foe, string[] lines, params object[] items)
        {
            // The output writer here is not kept; the string Script.Call returns is what the tests
            // search.
            return Fight(loop, ego, foe, Script.Input(lines), new StringWriter(), items);
        }

        private static string Fight(string loop, Stats ego, BadGuyStats foe, TextReader input, StringWriter output, params object[] items)
        {
            // The lists follow the foe in the order the loops take them: potions, armor, weapons,
            // shields; an item of any other type is dropped by OfType.
            List<object> args = new List<object> { ego, foe, items.OfType<Potion>().ToList(), items.OfType<Armor>().ToList(), items.OfType<Weapon>().ToList(), items.OfType<Shield>().ToList() };
            if (loop == "RunBattle")
            {
                // Index 3 puts the count right after the potion list, the place RunBattle takes
                // it.
                args.Insert(3, 1); // one opponent
            }
            if (loop == "PlotBattle")
            {
                // Only PlotBattle takes the quest flag, as its last argument.
                args.Add(false); // not the second quest
            }
            return Script.Call(loop, input, output, args.ToArray());
        }

        // Answers "attack" until the output matches, then the line that leaves the fight.
        private class AttackUntil : TextReader
        {
            /// <summary>
            /// The test hands this writer to the loop as its output, so ReadLine sees everything
            /// printed so far.
            /// </summary>
            public StringWriter Output = new StringWriter();
            private readonly Regex until;
            private readonly string leave;
            private int answered;

            public AttackUntil(string pattern, string leave)
            {
                // Singleline lets "." cross line breaks, so the parts of a pattern may be printed
                // on different lines.
                until = new Regex(pattern, RegexOptions.Singleline);
                this.leave = leave;
            }

            public override string ReadLine()
            {
                answered++;
                // The whole output is matched again on every read; after 300 answers it leaves
                // anyway, so a pattern that never shows cannot keep the fight going forever.
                return answered > 300 || until.IsMatch(Output.ToString()) ? leave : "attack";
            }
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
            // Script.Invoke reaches the private FindStoryFoe, so the foe has the same numbers as
            // in play.
            BadGuyStats foe = (BadGuyStats)Script.Invoke("FindStoryFoe", foeName);
            // Kept to check that the fight hands the foe's AC back too.
            int foeArmorClass = foe.ArmorClass;
            Fight(loop, ego, foe, new[] { "fight defensively", Script.Times(30, leave) });
            // 12 is MakeHero's base AC; a stance bonus still in place would show here.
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
            // Only "defend" is given; 100 lines leave room for every round before the fight ends.
            Fight(loop, ego, foe, new[] { Script.Times(100, "defend") });
            // The AC set above; a defend bonus not taken back would raise it.
            Assert.Equal(1, ego.ArmorClass);
        }

        [Theory]
        [InlineData("PlotBattle", "fred", "flee")]
        [InlineData("HeisenBattle", "heisenberg", "flee")]
        [InlineData("GanonBattle", "ganon", "flee")]
        [InlineData("RunBattle", "fred", "tap out")]
        public void AVialOfCorrosiveIsFoundByItsTypedName(string loop, string foeName, string leave)
        {
            // The name is title case while the typed commands are lower case, so the lookup must
            // ignore case.
            Potion vial = new Potion("Light Vial of Corrosive", 0, "It eats through anything but glass.");
            BadGuyStats foe = (BadGuyStats)Script.Invoke("FindStoryFoe", foeName);
            // An empty line sits between inspect and use for the prompt in between.
            string output = Fight(loop, Program.MakeHero(), foe, new[] { "inventory", "inspect light vial of corrosive", "", "use light vial of corrosive", Script.Times(30, leave) }, vial);
            Assert.Contains("It eats through anything but glass.", output);
            // The message carries the foe's own Name, so it shows the vial hit the foe of this
            // fight.
            Assert.Contains("You throw the Light Vial of Corrosive at " + foe.Name + " and it bursts onto his skin!", output);
        }

        [Fact]
        public void ATwoHandedAxeKeepsItsBonusWhenItTakesTheShieldOff()
        {
            // Saved before the fight; after three items are equipped and the fight is left, both
            // must be back at these values.
            Stats ego = Program.MakeHero();
            int damageDie = ego.DamageDie;
            int armorClass = ego.ArmorClass;
            Shield mirror = new Shield("The Mirror Shield", 2, 0.9, false, 0, "Polished.");
            Weapon axe = new Weapon("Fireman's Axe", 6, 3, 0, false, false, 0, "Two hands.", "SlashBash");
            Weapon club = new Weapon("Club", 15, 2, 0, false, false, 500, "Two hands.", "SlashBash");
            // The shield first, then two two-handed weapons, each equip followed by an empty line,
            // then flees to end the fight.
            string[] lines = { "inventory", "equip the mirror shield", "", "equip fireman's axe", "", "equip club", "", "return", Script.Times(30, "flee") };
            string output = Fight("PlotBattle", ego, (BadGuyStats)Script.Invoke("FindStoryFoe", "fred"), lines, mirror, axe, club);
            Assert.Contains("You equip the Fireman's Axe.", output);
            Assert.Contains("You equip the Club.", output);
            // Both equip messages showed, yet the hero's DamageDie and AC end where they began, so
            // no item left a bonus or penalty behind.
            Assert.Equal(damageDie, ego.DamageDie);
            Assert.Equal(armorClass, ego.ArmorClass);
        }

        [Theory]
        [InlineData("HeisenBattle", "flee")]
        [InlineData("RunBattle", "tap out")]
        public void HeisenbergsPlainAttackAddsNoBonusOfAnEarlierMove(string loop, string leave)
        {
            // At AC 1 nearly every attack hits; with these HP neither side falls, and Heisenberg
            // keeps to his special moves.
            Stats ego = Program.MakeHero();
            ego.CurrentHitPoints = 100000;
            ego.ArmorClass = 1;
            BadGuyStats heisenberg = (BadGuyStats)Script.Invoke("FindStoryFoe", "heisenberg");
            heisenberg.MaxHitPoints = 100000;
            heisenberg.CurrentHitPoints = 100000;
            // Any of the three special-move texts, then a plain attack that hits; once this has
            // printed, AttackUntil starts leaving.
            string afterMove = "(The sniper fires at you|He pours the chemicals|icy hand).*Heisenberg attacks you, and hits for";
            AttackUntil input = new AttackUntil(afterMove, leave);
            string output = Fight(loop, ego, heisenberg, input, input.Output);
            Assert.Matches(new Regex(afterMove, RegexOptions.Singleline), output);
            foreach (Match hit in Regex.Matches(output, "Heisenberg attacks you, and hits for (\\d+)"))
            {
                // A plain hit is at most his die plus his Damage, 8 + 4 = 12 with FindStoryFoe's
                // numbers; a bonus carried over from a move would push it higher.
                Assert.InRange(int.Parse(hit.Groups[1].Value), 0, heisenberg.DamageDie + heisenberg.Damage);
            }
        }
    }
}
