/*
 * Drives the whole game through Script.Play and checks what it prints: how a run starts and ends,
 * map marking and the map's edge, the single creeper encounter, the refused flee, the second
 * quest's gear and the potion belt. Results that depend on the dice are made certain by
 * repetition: FightIfMet follows each move, and long walks are sure to meet an encounter.
 */
using System;
using Xunit;

namespace TELVOVIO.Tests
{
    public class StartTests
    {
        private const string CommandList = "Commands: north, south, east, west, map";

        [Fact]
        public void StartsWithTheCommandListAndEndsAtQuitOrAtEndOfInput()
        {
            // Quit stops the run before map is read, so no [X] marker is printed.
            string output = Script.Play("quit", "map");
            Assert.StartsWith(CommandList, output);
            Assert.DoesNotContain("[X]", output);

            // Even with no input the list is printed, and the game then stops at the end of input.
            Assert.Contains(CommandList, Script.Play());
        }

        [Fact]
        public void UnknownCommandShowsTheCommandList()
        {
            string output = Script.Play("dance", "quit");
            // The list appears once at the start and once more for the unknown command.
            Assert.Equal(2, Script.Count(output, CommandList));
        }

        [Fact]
        public void WalkingMarksTheMapAndTheEdgeRefusesAMove()
        {
            string output = Script.Play("east", Script.FightIfMet(), "east", Script.FightIfMet(), "south", Script.FightIfMet(), "map", "quit");
            Assert.Contains("You enter room G7.", output);
            Assert.Contains("You enter room H8.", output);
            // Cells are three characters wide, so 15 spaces put the first visited cell in column
            // 5; the next row holds the current cell [X].
            Assert.Contains(Script.MapRow("               [ ][ ][ ]"), output);
            Assert.Contains(Script.MapRow("                     [X]"), output);

            output = Script.Play("north", Script.FightIfMet(), "north", Script.FightIfMet(), "north", Script.FightIfMet(),
                "north", Script.FightIfMet(), "north", Script.FightIfMet(), "north", Script.FightIfMet(),
                Script.Times(20, "north"), "map", "quit", "quit");
            // The count starts at the first wall message, so all 20 extra norths were refused, and
            // none of them rolled an encounter.
            string atTheEdge = output.Substring(output.IndexOf("A solid wall blocks your way."));
            Assert.Equal(20, Script.Count(atTheEdge, "A solid wall blocks your way."));
            Assert.DoesNotContain("Fight or Flee?", atTheEdge);
            Assert.Contains(Script.MapRow("               [X]"), atTheEdge);
            Assert.Contains(Script.MapRow("               [ ]"), atTheEdge);
        }

        [Fact]
        public void BeatingTheCreeperEndsHisEncounters()
        {
            string walk = "";
            for (int i = 0; i < 50; i++)
            {
                // Across 100 moves the creeper must appear, and once he is beaten he must never
                // appear again.
                walk += "east\n" + Script.FightIfMet() + "\nwest\n" + Script.FightIfMet() + "\n";
            }
            string output = Script.Play(walk, "quit");

            Assert.Equal(1, Script.Count(output, "Fight or Flee?"));
            Assert.Equal(1, Script.Count(output, "From the far corner of the room emerges a creeper in the dark."));
            Assert.Contains("You won!", output);
            Assert.Contains("The Pointy Stick looks useful. You take it.", output);
        }

        [Fact]
        public void AFleeRefusesTheNextMovesFleeOnly()
        {
            string walk = "";
            for (int i = 0; i < 300; i++)
            {
                // The first encounter is escaped, the next one refuses the flee, and FightIfMet
                // then beats the creeper.
                walk += "east\nflee\nflee\nflee\n" + Script.FightIfMet() + "\nwest\nflee\nflee\nflee\n" + Script.FightIfMet() + "\n";
            }
            // Each segment holds one move, so moves[i - 1] is the move before it.
            string[] moves = Script.Play(walk, "quit").Split("You enter room ");

            int refused = 0;
            for (int i = 1; i < moves.Length; i++)
            {
                if (moves[i].Contains("There's something right behind you!"))
                {
                    refused++;
                    Assert.Contains("escape", moves[i - 1]);
                }
            }
            Assert.Equal(1, refused);
        }

        [Fact]
        public void SecondQuestHeroineCarriesAMace()
        {
            // The argument second selects the second quest, and the battle inventory lists Mace on
            // a line of its own.
            string output = Script.PlayQuest(new[] { "second" }, "fight club", "", "inventory", "return", Script.Times(20, "attack"), "quit");
            Assert.Contains(Environment.NewLine + "Mace" + Environment.NewLine, output);
        }

        [Fact]
        public void DrinkingEmptiesThePotionFromTheBelt()
        {
            // The empty line answers the prompt, and the second drink finds the belt already
            // empty.
            string output = Script.Play("drink light healing potion", "", "drink light healing potion", "quit");
            Assert.Equal(1, Script.Count(output, "You drink the Light Healing Potion."));
            Assert.Contains("You have no Light Healing Potion.", output);
        }
    }
}
