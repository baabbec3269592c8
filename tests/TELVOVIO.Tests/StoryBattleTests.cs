/*
 * Exercises the story battles started with the battle command: their outcome and rewards, each
 * battle-menu command, the bosses' own turns and the reply to an unknown foe. One test prepares a
 * hero who has already died by calling the private EgoDead, FindStoryFoe and PlotBattle through
 * Script. Where the dice decide, a test either checks both outcomes or supplies enough repeated
 * commands that every path reaches its end.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace TELVOVIO.Tests
{
    public class StoryBattleTests
    {
        [Fact]
        public void StoryBattleIsSettledAndAWinOpensTheFoesFightClubTier()
        {
            // A hundred attacks settle the guard's fight either way, and each later fight club
            // visit gets an ENTER answer plus attacks for any battle it starts.
            string output = Script.Play("battle salamanca guard", Script.Times(100, "attack"), "map",
                "fight club", "", Script.Times(10, "attack"), "fight club", "", Script.Times(10, "attack"), "quit");
            Assert.Contains("A Salamanca Guard blocks the corridor", output);

            // A death returns the hero to the map's column-5 start cell with no fight record; a
            // win yields crystals, the guard's gear and the low-rank reply.
            if (output.Contains("You awaken on something hard"))
            {
                Assert.Contains(Script.MapRow("               [X]"), output);
                Assert.Contains("You've never fought anyone before", output);
            }
            else
            {
                Assert.Contains("You won!", output);
                Assert.Contains("blue crystals, which you take.", output);
                Assert.Contains("The Hunting Knife and Leather Armor look useful. You take them.", output);
                Assert.Contains("Hmm no one is available at your low rank.", output);
            }
        }

        [Fact]
        public void BattleMenuInspectsEquipsUsesDefendsAndFlees()
        {
            // Every menu entry is used once, and the empty lines answer the Press ENTER prompts.
            string output = Script.Play("battle salamanca guard", "inventory", "inspect the mirror shield", "",
                "equip the mirror shield", "", "use light healing potion", "", "",
                "inventory", "return", "defend", "", "", "fight defensively", "", "fight normally", "", "flee", "", "",
                "quit", "quit");

            Assert.Contains("Polished to a mirror shine", output);
            Assert.Contains("You equip the The Mirror Shield.", output);
            Assert.Contains("Shield: The Mirror Shield", output);
            // Drinking uses up a turn, because the guard attacks right after it, and the inventory
            // opened later no longer lists the potion before its Return entry.
            string afterDrinking = output.Substring(output.IndexOf("You drink the Light Healing Potion."));
            Assert.Contains("Salamanca Guard attacks you, ", afterDrinking);
            string lastInventory = afterDrinking.Substring(afterDrinking.IndexOf("Inventory:"));
            Assert.DoesNotContain("Light Healing Potion", lastInventory.Substring(0, lastInventory.IndexOf("Return")));
            Assert.Contains("You take a defensive stance. You gain 5 AC.", output);
            Assert.Contains("You begin fighting defensively.", output);
            Assert.Contains("You begin fighting normally.", output);
            Assert.Contains("Before you can escape, Salamanca Guard gets in an attack!", output);
            // Every command above was understood.
            Assert.DoesNotContain("That didn't do anything useful.", output);
        }

        [Fact]
        public void AfterADeathTheBattleInventoryShowsNoShield()
        {
            Stats ego = Program.MakeHero();
            List<Potion> potionBelt = new List<Potion>();
            List<Armor> equippableArmor = new List<Armor>();
            List<Weapon> equippableWeapon = new List<Weapon>();
            List<Shield> equippableShield = new List<Shield>();
            // Reflection passes arguments by position, so they must follow each signature: EgoDead
            // takes armor, shield, weapon, then potions, while PlotBattle takes potions, armor,
            // weapon, then shield.
            Script.Call("EgoDead", new[] { Script.Times(5, "") }, ego, equippableArmor, equippableShield, equippableWeapon, potionBelt, false);
            BadGuyStats fred = (BadGuyStats)Script.Invoke("FindStoryFoe", "fred");
            string output = Script.Call("PlotBattle", new[] { "inventory", "return", Script.Times(10, "flee") }, ego, fred, potionBelt, equippableArmor, equippableWeapon, equippableShield, false);
            // With the shield list empty after the death, the inventory reports no shield.
            Assert.Contains("Shield: None", output);
        }

        [Fact]
        public void HeisenbergAndGanonEachRunTheirOwnBattle()
        {
            string output = Script.Play("battle heisenberg", "attack", Script.Times(10, "flee"), "quit");
            Assert.Contains("He growls, \"I am the one who knocks.\"", output);
            string beforeFleeing = output.Substring(0, output.IndexOf("Before you can escape, Heisenberg gets in an attack!"));
            // Only the text before the flee's free attack is checked, so one of these lines must
            // come from Heisenberg's own turn.
            Assert.Matches("Heisenberg takes off his pants!|throws a pizza|a red beam appears|Heisenberg offers you a bath|he poisoned someone|Heisenberg attacks you, ", beforeFleeing);

            output = Script.Play("battle ganon", "attack", Script.Times(10, "flee"), "quit");
            Assert.Contains("Ganon rises from his dark throne", output);
            beforeFleeing = output.Substring(0, output.IndexOf("Before you can escape, Ganon gets in an attack!"));
            // Jesse's axe attack shows up in Ganon's battle before the flee.
            Assert.Contains("Jesse swings with an axe!", beforeFleeing);
        }

        [Fact]
        public void UnknownFoeListsTheFoesAndFightsNobody()
        {
            string output = Script.Play("battle nobody", "quit");
            Assert.Contains("Salamanca Guard, Salamanca Cousin, Fred, Dude on a Pogo Stick, Jesse, Heisenberg or Ganon", output);
            // No battle begins, so the action prompt never appears.
            Assert.DoesNotContain("Your action:", output);
        }
    }
}
