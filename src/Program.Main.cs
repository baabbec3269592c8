/*
 * Runs the game's text loop. Main builds the hero with MakeHero, the potion belt, the equippable
 * lists and a blank discovery map, then reads one command per prompt. A move changes the room name
 * and may start a random encounter; "battle <foe>" takes a fresh foe from FindStoryFoe to its
 * fight and then to PlotBattleResolution. After every command the LastDefeated name left on the
 * hero becomes a defeat flag, or Heisenberg's key in undroppables. The hero and the lists are
 * passed by reference, so every called method changes the same objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace TELVOVIO
{
    partial class Program
    {
        /// <summary>
        /// The start: makes the hero and the lists, then reads commands at a "> " prompt until
        /// "quit" or the end of input. The argument "second" starts the second quest, with the
        /// heroine.
        /// </summary>
        internal static void Main(string[] args)
        {
            // Only the exact, case-sensitive first argument "second" picks the second quest; any
            // other argument, or none, gives the first.
            bool secondQuest = args.Length > 0 && args[0] == "second";
            // Printed once at the start and again for every command the loop does not know.
            string commandList = "Commands: north, south, east, west, map, drink <potion>, battle <foe>, fight club, fight club 2, cast summoning, cast protection, quit";
            string command = "";
            // A fixed en-US TextInfo, so the title-casing in drink does not depend on the
            // machine's current culture.
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
            // Made once here and compared by value in the Heisenberg case at the end of the loop.
            Item heisenbergsKey = new Item("Heisenberg's Key", "A key found in the Fortress that (hopefully) will free you and everyone else.");

            Stats ego = MakeHero();

            // The belt is the list that drink searches and GetDrunk is given; it starts with two
            // potions.
            List<Potion> potionBelt = new List<Potion>();
            potionBelt.Add(new Potion("Light Healing Potion", 20, "This potion will recover 20 HP."));
            potionBelt.Add(new Potion("Light Soothing Potion", 10, "This potion will recover 10 HP, and keep soothing your wounds for a while."));
            List<Shield> equippableShield = new List<Shield>();
            // The Mirror Shield starts in the list the hero can equip from, not on him; MakeHero
            // gives him the Forearm.
            equippableShield.Add(new Shield("The Mirror Shield", 2, 0.9, false, 0, "Polished to a mirror shine; what is aimed at you may be thrown back."));
            List<Weapon> equippableWeapon = new List<Weapon>();
            List<Armor> equippableArmor = new List<Armor>();
            List<Item> undroppables = new List<Item>();
            if (secondQuest == true)
            {
                // Only the second quest starts with a weapon to equip; in the first, this list
                // starts empty.
                equippableWeapon.Add(new Weapon("Mace", 8, 5, 0, true, false, 0, "Any girl in this environment needs to carry a mace!", "SlashBash"));
            }

            // Rows 1 to 21 and columns A to S, as GetMap prints them. A room the hero has been in
            // shows "[ ]"; the others are blank, so the columns line up.
            string[,] discoveredMap = new string[21, 19];
            for (int row = 0; row < 21; row++)
            {
                for (int col = 0; col < 19; col++)
                {
                    discoveredMap[row, col] = "   ";
                }
            }

            Console.WriteLine(commandList);

            // The loop also ends at the end of input, through the break below when ReadLine
            // returns null.
            while (command != "quit")
            {
                // A room is named by its column letter and row number: "F7" is column F, row 7.
                int column = ego.Location[0] - 'A';
                int line = int.Parse(ego.Location.Substring(1)) - 1;
                // Marking at the top of each pass marks the start room before the first prompt and
                // each new room before the next one.
                discoveredMap[line, column] = "[ ]";

                Console.WriteLine();
                Console.Write("> ");
                command = Console.ReadLine();
                // Null means the input has ended; breaking here keeps ToLower from being called on
                // null.
                if (command == null)
                {
                    break;
                }
                // Lower-casing and trimming make " North " and "NORTH" the same command, and give
                // FindStoryFoe the lower-case name it compares against.
                command = command.ToLower();
                command = command.Trim();

                if (command == "north" || command == "south" || command == "east" || command == "west")
                {
                    // Only the local indexes move here; Location changes below only if the new
                    // cell is inside the map.
                    if (command == "north")
                    {
                        line--;
                    }
                    else if (command == "south")
                    {
                        line++;
                    }
                    else if (command == "east")
                    {
                        column++;
                    }
                    else
                    {
                        column--;
                    }

                    if (line < 0 || line > 20 || column < 0 || column > 18)
                    {
                        Console.WriteLine("A solid wall blocks your way.");
                    }
                    else
                    {
                        // The room being left is saved first, so a flee during the encounter has a
                        // room to send the hero back to.
                        ego.FleeLocation = ego.Location;
                        ego.Location = (char)('A' + column) + (line + 1).ToString();
                        Console.WriteLine("You enter room " + ego.Location + ".");
                        // Called after Location is set, so the encounter sees the new room in
                        // Location and the old one in FleeLocation.
                        RandomEncounterGenerator(ego, potionBelt, equippableWeapon, equippableArmor, equippableShield, secondQuest);
                        // A flee in this move's encounter sent the hero back to FleeLocation and
                        // lasts for the next move; an older one ends with this move.
                        ego.JustFled = ego.JustFled && ego.Location == ego.FleeLocation;
                    }
                }
                else if (command == "map")
                {
                    // The current room shows "[X]" only while the map prints, then goes back to "[
                    // ]", so the mark never stays in a room the hero has left.
                    discoveredMap[line, column] = "[X]";
                    GetMap(discoveredMap);
                    discoveredMap[line, column] = "[ ]";
                }
                else if (command.StartsWith("drink "))
                {
                    // Substring(6) drops "drink "; both sides are title-cased with the same
                    // TextInfo, so "drink light healing potion" matches "Light Healing Potion".
                    string potionName = textInfo.ToTitleCase(command.Substring(6));
                    // Find returns the first match, so of two potions with one name the earlier in
                    // the belt is drunk; it returns null when none matches.
                    Potion potion = potionBelt.Find(p => textInfo.ToTitleCase(p.Name) == potionName);
                    if (potion == null)
                    {
                        Console.WriteLine("You have no " + potionName + ".");
                    }
                    else
                    {
                        GetDrunk(potionBelt, ego, potion);
                    }
                }
                else if (command.StartsWith("battle "))
                {
                    // Substring(7) drops "battle "; FindStoryFoe builds new objects on each call,
                    // so a battle never starts with a foe wounded in an earlier one.
                    BadGuyStats foe = FindStoryFoe(command.Substring(7));
                    if (foe == null)
                    {
                        Console.WriteLine("Fight whom? Salamanca Guard, Salamanca Cousin, Fred, Dude on a Pogo Stick, Jesse, Heisenberg or Ganon.");
                    }
                    else
                    {
                        // Only the two final foes get a cleared screen and their intro here,
                        // followed by a pause of 2.5 seconds before the fight.
                        if (foe.Name == "Heisenberg" || foe.Name == "Ganon")
                        {
                            Console.Clear();
                            Console.WriteLine(foe.BattleIntro);
                            Thread.Sleep(2500);
                        }

                        // Heisenberg and Ganon each have their own fight; every other story foe
                        // goes to PlotBattle, the only one of the three given the quest flag.
                        if (foe.Name == "Heisenberg")
                        {
                            HeisenBattle(ego, foe, potionBelt, equippableArmor, equippableWeapon, equippableShield);
                        }
                        else if (foe.Name == "Ganon")
                        {
                            GanonBattle(ego, foe, potionBelt, equippableArmor, equippableWeapon, equippableShield);
                        }
                        else
                        {
                            PlotBattle(ego, foe, potionBelt, equippableArmor, equippableWeapon, equippableShield, secondQuest);
                        }
                        // Called after each of the three fights with no condition, and with the
                        // same foe object the fight worked on.
                        PlotBattleResolution(ego, equippableArmor, equippableWeapon, equippableShield, potionBelt, foe, secondQuest);
                    }
                }
                else if (command == "fight club")
                {
                    // The first argument is what tells the three fight club commands apart;
                    // FightClubTests shows 2 bringing a second opponent.
                    FightClubBattleGenerator(1, ego, potionBelt, equippableArmor, equippableWeapon, equippableShield, undroppables, secondQuest);
                }
                else if (command == "fight club 2")
                {
                    FightClubBattleGenerator(2, ego, potionBelt, equippableArmor, equippableWeapon, equippableShield, undroppables, secondQuest);
                }
                else if (command == "cast summoning")
                {
                    // Summoning uses the same generator and the same lists, undroppables included.
                    FightClubBattleGenerator(3, ego, potionBelt, equippableArmor, equippableWeapon, equippableShield, undroppables, secondQuest);
                }
                else if (command == "cast protection")
                {
                    // Every kind of fight ends the spell and takes the point back.
                    if (ego.JanesProtectionActive)
                    {
                        // The flag keeps a second cast from adding another point while one is
                        // still active.
                        Console.WriteLine("Jane's protection is already upon you.");
                    }
                    else
                    {
                        ego.JanesProtectionActive = true;
                        // The point goes straight onto ArmorClass, so the next fight counts it
                        // like any other AC.
                        ego.ArmorClass += 1;
                        Console.WriteLine("Jane's protection surrounds you. You gain 1 AC for your next fight.");
                    }
                }
                else if (command != "quit")
                {
                    // Any other text, the empty line included, reprints the command list; "quit"
                    // is left out because it ends the loop at the next check.
                    Console.WriteLine(commandList);
                }

                // Every fight writes the name of the foe it saw fall into LastDefeated; the flags
                // that open the later foes are set from it here.
                switch (ego.LastDefeated)
                {
                    case "The Creeper in the Dark":
                        // LastDefeated is not cleared here, so the same case runs again on later
                        // passes; setting a flag that is already true changes nothing.
                        ego.TheCreeperInTheDarkDefeated = true;
                        break;
                    case "Salamanca Guard":
                        ego.SalamancaGuardDefeated = true;
                        break;
                    case "Salamanca Cousin":
                        ego.SalamancaCousinDefeated = true;
                        break;
                    case "Fred":
                        ego.FredDefeated = true;
                        break;
                    case "Dude on a Pogo Stick":
                        ego.DudeOnAPogoStickDefeated = true;
                        break;
                    case "Jesse":
                        ego.JesseDefeated = true;
                        break;
                    case "Heisenberg":
                        // Item is a struct, so Contains compares by value with the key made at the
                        // start; the check keeps the later passes from adding the key again.
                        if (!undroppables.Contains(heisenbergsKey))
                        {
                            undroppables.Add(heisenbergsKey);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The hero as the game starts him, in either quest.
        /// </summary>
        internal static Stats MakeHero()
        {
            // The values with the three placeholders on; the equip methods take each item's
            // values off and add the new one's from there. The fields not set start at 0.
            Stats ego = new Stats();
            ego.EquippedWeapon = new Weapon("Unarmed", 0, 1, 0, true, false, 0, "Fists of fury.", "SlashBash");
            ego.EquippedArmor = new Armor("Rags", 0, 0.95, false, 0, "These are your clothes, but with a fancier name.");
            ego.EquippedShield = new Shield("Forearm", 0, 1.0, true, 0, "'Tis nothing but spun sugar and bootblack.");
            ego.MaxHitPoints = 100;
            ego.CurrentHitPoints = 100;
            // Base AC 12; the battle tests check that a fight leaves the hero back at this value.
            ego.ArmorClass = 12;
            ego.DamageDie = 8;
            ego.CritMultiplier = 1;
            ego.CritResist = 0.95;
            ego.Location = "F7";
            ego.FleeLocation = "F7";
            return ego;
        }

        /// <summary>
        /// Builds the story foe of that name (lower case), or returns null. The five of PlotBattle
        /// and Heisenberg have the numbers of the fight club's single fights; the purses are rolled
        /// anew for each battle.
        /// </summary>
        static BadGuyStats FindStoryFoe(string name)
        {
            // A new Random on each call, so purses differ from battle to battle; Next includes its
            // lower bound and excludes its upper, so Next(10, 26) gives 10 to 25.
            Random purse = new Random();
            // Foes without a weapon or armor still get objects, with a null name and zeros, not
            // null references.
            Weapon noWeapon = new Weapon(null, 0, 0, 0, true, false, 0, "'Tis nothing but spun sugar and bootblack.", "SlashBash");
            Armor noArmor = new Armor(null, 0, 0, false, 0, "'Tis nothing but spun sugar and bootblack.");
            Weapon huntingKnife = new Weapon("Hunting Knife", 4, 3, 0, true, false, 50, "THAT'S a knife.", "Piercing");
            Weapon pogoStick = new Weapon("Pogo Stick", 4, 2, 0, false, false, 700, "Wielding this contraption like a lance/bazooka, each successful hit leads to an additional attack -- albeit at a -5 penalty.", "Polearm");
            Armor leatherArmor = new Armor("Leather Armor", 1, 0.85, false, 70, "Provides a bit of protection, but still no match for a good stabbing.");
            Potion potionHeal = new Potion("Healing Potion", 20, "This potion will recover 30 HP.");
            Potion potionHealGreater = new Potion("Greater Healing Potion", 50, "This potion will recover 50 HP.");

            // Arguments follow the constructor order: name, max and current HP, armor class, crit
            // resist, damage die, damage, crit multiplier, crystals, potion count, potion, weapon,
            // armor and intro. Jesse, Heisenberg and Ganon have fixed purses.
            BadGuyStats[] foes =
            {
                new BadGuyStats("Salamanca Guard", 50, 50, 2, 0.85, 8, 4, 3, purse.Next(10, 26), 1, new Potion("Light Healing Potion", 10, "This potion will recover 20 HP."), huntingKnife, leatherArmor, "A Salamanca Guard blocks the corridor, and comes at you with a knife!"),
                new BadGuyStats("Salamanca Cousin", 60, 60, 2, 0.85, 8, 6, 2, purse.Next(40, 61), 1, potionHeal, huntingKnife, leatherArmor, "The Salamanca Cousins step silently out of the shadows, each with a knife in hand!"),
                new BadGuyStats("Fred", 90, 90, 3, 0.85, 8, 5, 2, purse.Next(50, 76), 1, new Potion("Healing Potion", 30, "This potion will recover 30 HP."), noWeapon, noArmor, "Fred cracks his knuckles in the torchlight and steps toward you."),
                new BadGuyStats("Dude on a Pogo Stick", 125, 125, 5, 0.8, 6, 6, 2, purse.Next(30, 51), 1, potionHealGreater, pogoStick, leatherArmor, "A Dude on a Pogo Stick bounces down the dungeon hall and bounces at you furiously!"),
                new BadGuyStats("Jesse", 150, 150, 4, 0.85, 8, 3, 3, 500, 2, potionHeal, noWeapon, noArmor, "Jesse steps out of a side passage and brandishes an axe menacingly!"),
                new BadGuyStats("Heisenberg", 175, 175, 2, 0.75, 8, 4, 2, 5000, 2, potionHealGreater, noWeapon, noArmor, "Heisenberg waits for you in the deepest hall of the Fortress. He growls, \"I am the one who knocks.\""),
                new BadGuyStats("Ganon", 250, 250, 6, 0.75, 10, 6, 2, 0, 2, potionHealGreater, noWeapon, noArmor, "Ganon rises from his dark throne, trident in hand. Jesse readies his axe at your side!")
            };

            // Each name is lower-cased and compared with the argument, which must already be lower
            // case and trimmed, as Main makes it: "Dude on a Pogo Stick" needs "dude on a pogo
            // stick".
            foreach (BadGuyStats foe in foes)
            {
                if (foe.Name.ToLower() == name)
                {
                    return foe;
                }
            }
            // No match, the empty name included, gives null, and Main then prints the list of
            // foes.
            return null;
        }
    }
}
