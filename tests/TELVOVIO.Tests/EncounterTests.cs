/*
 * Tests RandomEncounterGenerator through Script on scripted input; each call moves the hero from
 * G7 into G8, so a flee sends him back to G7. The encounter is rolled at random, so EncounterUntil
 * repeats the call until the wanted text appears, up to 5000 times, and HeroAt sets AC 1 so the
 * foe always hits. The tests cover a flee whose parting hit kills, the size of the Creeper's
 * parting hit, the answer to the prompt after a recent flee, and finding a vial by its typed name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace TELVOVIO.Tests
{
    public class EncounterTests
    {
        // The encounter that a move into G8 from G7 may roll, on scripted input. It returns at
        // once when none is rolled.
        private static string Encounter(Stats ego, bool justFled, params string[] lines)
        {
            // A new, empty belt on every call.
            return Encounter(ego, new List<Potion>(), justFled, lines);
        }

        private static string Encounter(Stats ego, List<Potion> potionBelt, bool justFled, params string[] lines)
        {
            ego.Location = "G8";
            ego.FleeLocation = "G7";
            ego.JustFled = justFled;
            // Fresh, empty equip lists on every call; false is the first quest.
            return Script.Call("RandomEncounterGenerator", lines, ego, potionBelt, new List<Weapon>(), new List<Armor>(), new List<Shield>(), false);
        }

        // Moves again until the dice give an encounter that prints the text.
        private static string EncounterUntil(string text, Stats ego, bool justFled, params string[] lines)
        {
            return EncounterUntil(text, ego, new List<Potion>(), justFled, lines);
        }

        private static string EncounterUntil(string text, Stats ego, List<Potion> potionBelt, bool justFled, params string[] lines)
        {
            string output = "";
            // Stops at the first output holding the text, or after 5000 calls, when the last
            // output is returned and the test's asserts decide.
            for (int i = 0; i < 5000 && !output.Contains(text); i++)
            {
                output = Encounter(ego, potionBelt, justFled, lines);
            }
            return output;
        }

        // At AC 1 every attack on the hero hits.
        private static Stats HeroAt(int hitPoints)
        {
            Stats ego = Program.MakeHero();
            ego.CurrentHitPoints = hitPoints;
            ego.ArmorClass = 1;
            return ego;
        }

        [Fact]
        public void AFleeWhosePartingAttackFellsTheHeroKillsHim()
        {
            // 1 HP, so any parting hit fells the hero.
            Stats ego = HeroAt(1);
            string output = EncounterUntil("gets in an attack!", ego, false, "flee", Script.Times(10, ""));
            Assert.Contains("...Well that didn't work out.", output);
            Assert.Contains("You awaken on something hard", output);
            // Death sends the hero back to F7 with 100 HP, MakeHero's values.
            Assert.Equal("F7", ego.Location);
            Assert.Equal(100, ego.CurrentHitPoints);
        }

        [Fact]
        public void TheCreepersPartingHitRollsHisDieAndAddsHisDamage()
        {
            Stats ego = HeroAt(100000);
            List<int> hits = new List<int>();
            // Each call may or may not roll a fight with a parting hit; only outputs with a hit
            // are kept, until there are 30.
            for (int i = 0; i < 20000 && hits.Count < 30; i++)
            {
                Match hit = Regex.Match(Encounter(ego, false, "flee", Script.Times(10, "")), "and hits for (\\d+) damage!");
                if (hit.Success)
                {
                    hits.Add(int.Parse(hit.Groups[1].Value));
                }
            }
            Assert.Equal(30, hits.Count);
            Assert.All(hits, damage => Assert.InRange(damage, 3, 8));
        }

        [Fact]
        public void TheRefusedFleePromptTrimsTheAnswer()
        {
            // At 1 HP the fight ends at the Creeper's first reply.
            string output = EncounterUntil("Fight or Flee?", HeroAt(1), true, "flee", "fight ", Script.Times(40, "attack"));
            Assert.Contains("There's something right behind you!", output);
            Assert.Contains("You clench your fists and prepare for battle.", output);
            Assert.DoesNotContain("hidden battle option", output);
        }

        [Fact]
        public void AVialOfCorrosiveIsFoundByItsTypedName()
        {
            List<Potion> potionBelt = new List<Potion> { new Potion("Light Vial of Corrosive", 0, "It eats through anything but glass.") };
            // The vial is the only thing on the belt; "fight" answers the fight-or-flee prompt
            // before the battle commands begin.
            string output = EncounterUntil("Fight or Flee?", Program.MakeHero(), potionBelt, false, "fight", "inventory", "inspect light vial of corrosive", "", "use light vial of corrosive", Script.Times(30, "flee"));
            Assert.Contains("It eats through anything but glass.", output);
            // Matches, not Contains, since the foe's name depends on which encounter was rolled.
            Assert.Matches("You throw the Light Vial of Corrosive at .* and it bursts onto his skin!", output);
        }
    }
}
