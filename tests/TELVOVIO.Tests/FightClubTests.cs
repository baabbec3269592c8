/*
 * Tests the fight club commands mostly through Script.Play, which plays the game loop on the given
 * lines, and once through a direct call of FightClubBattleGenerator. They check the opponent
 * chosen by rank, a rank raised by a win, the purses paid for one and two opponents, summoning at
 * rank zero, a protection spell that cannot stack and ends with a fight, and the price of tapping
 * out.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace TELVOVIO.Tests
{
    public class FightClubTests
    {
        private const string ProtectionCast = "Jane's protection surrounds you.";

        [Fact]
        public void FirstFightIsTheChildAndAWinRaisesTheRank()
        {
            // The two child lines differ, showing the second fight saw a different rank from the
            // first.
            string output = Script.Play("fight club", "", Script.Times(10, "attack"), "fight club", "", Script.Times(10, "attack"), "quit");
            Assert.Contains("\"Hmm. Your rank isn't too hot. This small, sickly child will do nicely.\"", output);
            Assert.Contains("You won!", output);
            Assert.Contains("You search the pockets... but only find a single measly blue crystal", output);
            Assert.Contains("\"You've never fought anyone before, have you? This small, sickly child will do nicely.\"", output);
        }

        [Fact]
        public void TwoOpponentsPayTwoPurses()
        {
            // Twenty attacks leave enough for both opponents in turn.
            string output = Script.Play("fight club 2", "", Script.Times(20, "attack"), "quit");
            Assert.Contains("These small, sickly children will do nicely.", output);
            Assert.Contains("But another engages!", output);
            Assert.Contains("Searching your opponents, you find 2 blue crystals", output);
        }

        [Fact]
        public void SummoningAtRankZeroGivesTheChild()
        {
            string output = Script.Play("cast summoning", "", Script.Times(10, "attack"), "quit");
            Assert.Contains("\"Hmm. Your rank isn't too hot. This small, sickly child will do nicely.\"", output);
            Assert.DoesNotContain("But another engages!", output);
            Assert.Contains("single measly blue crystal", output);
        }

        [Fact]
        public void ProtectionCannotStackAndEndsWithTheNextFight()
        {
            // Cast, cast again, fight, cast: the second cast is refused, and the one after the
            // fight works again.
            string output = Script.Play("cast protection", "cast protection", "fight club", "", Script.Times(10, "attack"), "cast protection", "quit");
            Assert.Equal(2, Script.Count(output, ProtectionCast));
            Assert.Equal(1, Script.Count(output, "Jane's protection is already upon you."));
            // The last successful cast comes after the win, so the fight must have ended the
            // spell.
            Assert.True(output.IndexOf("You won!") < output.LastIndexOf(ProtectionCast));
        }

        [Fact]
        public void TwoOpponentsAreChosenByHalfTheRankWithoutHalvingIt()
        {
            // Rank 4 chooses as 2: the two creepers. The retreat then takes one rank off the 4.
            Stats ego = Program.MakeHero();
            ego.FightClubRank = 4;
            ego.TheCreeperInTheDarkDefeated = true;
            // Kind 2 with the Creeper already beaten, empty item lists, and the first quest.
            string output = Script.Call("FightClubBattleGenerator", new[] { Script.Times(10, "tap out") }, 2, ego, new List<Potion>(), new List<Armor>(), new List<Weapon>(), new List<Shield>(), new List<Item>(), false);
            Assert.Contains("two creepers in the dark", output);
            Assert.Equal(3, ego.FightClubRank);
        }

        [Fact]
        public void TappingOutCostsHalfTheCrystals()
        {
            // Extra empty lines and a second "quit" leave input to spare for the prompts after
            // tapping out.
            string output = Script.Play("fight club", "", "tap out", "", "", "", "quit", "quit");
            Assert.Contains("You tap and beg for mercy.", output);
            Assert.Contains("You hand over half your blue crystals to your victor's waiting hand.", output);
            Assert.Contains("better part of valor", output);
            Assert.DoesNotContain("You won!", output);
        }
    }
}
