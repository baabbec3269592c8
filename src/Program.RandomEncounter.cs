/*
 * Rolls a percentile die to decide whether a random foe appears and which one, based on the hero's
 * defeat flags, and returns at once when nothing matches. Once a foe is chosen, it prints the
 * foe's intro and loops on console input until the player fights, or flees while not already
 * marked as having just fled. Fighting hands the hero, foe, gear lists and shared dice to
 * RunCombat, then either calls EgoDead or pays out the foe's blue crystals and any named weapon or
 * armor. Fleeing moves the hero to FleeLocation, sets JustFled, and may cost a parting attack
 * resolved here with the same d20 and damage rules.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace TELVOVIO
{
    internal partial class Program
    {
        /// <summary>
        /// The hero's Stats and the equippable lists are changed in place. secondQuest is only
        /// passed on to EgoDead, and potionBelt only to RunCombat and EgoDead.
        /// </summary>
        static void RandomEncounterGenerator(Stats ego, List<Potion> potionBelt, List<Weapon> equippableWeapon, List<Armor> equippableArmor, List<Shield> equippableShield, bool secondQuest)
        {
            // dice is declared without new, so both of its fields must be assigned before it is
            // passed by ref to RunCombat. The language requires this of a struct local.
            Dice dice;
            Random percentileRng = new Random();
            dice.TwentySidedDie = new Random();
            dice.DamageDice = new Random();
            // purseRng supplies one value to each foe: Next(11) gives 0 to 10 for the Creeper, and
            // Next(10, 21) gives 10 to 20 for the others.
            Random purseRng = new Random();

            string choice;

            // Only a fight, or a flee while JustFled is false, clears this flag. Every other input
            // keeps the loop prompting.
            bool keepGoing = true;

            // The Brute carries the club, so beating the Brute adds a Club to equippableWeapon.
            Weapon club = new Weapon("Club", 15, 2, 0, false, false, 500, "Known to be used by frequent party-goers.", "SlashBash");
            // The Peace Monger carries noWeapon and noArmor, so beating it yields crystals but no
            // present.
            Weapon noWeapon = new Weapon(null, 0, 0, 0, true, false, 0, "'Tis nothing but spun sugar and bootblack.", "SlashBash");
            Armor noArmor = new Armor(null, 0, 0, false, 0, "'Tis nothing but spun sugar and bootblack.");
            Potion measly = new Potion("Light Healing Potion", 20, "This potion will recover 20 HP.");
            Potion potion = new Potion("Healing Potion", 30, "This potion will recover 30 HP.");
            Weapon pointyStick = new Weapon("Pointy Stick", 0, 4, 2, true, false, 10, "Brilliant use of \"force over surface area\" wouldn't you say?", "Piercing");
            
            // This is a zero-stat placeholder that one of the branches below overwrites through
            // RewriteBadGuy. If no branch matches, the method returns before the placeholder is
            // ever shown or fought.
            BadGuyStats opp = new BadGuyStats(null, 0, 0, 0, 0, 0, 0, 0, 0, 0, measly, noWeapon, noArmor, null);

            // A percentile roll from 1 to 100: the chain below treats it as a chance out of 100
            // (below 16 is 15%).
            int DieRoll = percentileRng.Next(1, 101);            
            // damage is only written and read in the parting attack during a flee. RunCombat does
            // its own damage rolls.
            int damage = 1;

            // Random Encounters begin here:
            #region TheCreeperinTheDarkIntro
            if (!ego.TheCreeperInTheDarkDefeated && DieRoll < 16)
            {
                if (DieRoll < 16)
                {
                    // While the Creeper is unbeaten, a roll of 1 to 15 brings it, which is 15 in
                    // 100. This branch wins over the two below for any roll under 16.
                    opp = opp.RewriteBadGuy("The Creeper in the Dark", 20, 20, 0, .95, 6, 2, 2, purseRng.Next(11), 0, measly, pointyStick, noArmor, "From the far corner of the room emerges a creeper in the dark. He begins closing in with a weapon pointed at you.");
                }
            }
            #endregion
            #region TheFreddieFliesIntro
            else if (ego.FredDefeated && DieRoll < 8)            
                {
                    // This branch is only reached once the Creeper is beaten, because with the
                    // Creeper alive every roll under 16 took the first branch. A roll of 1 brings
                    // the Creeper, 2 to 3 the Peace Monger, and 4 to 7 the Brute, which is 1, 2
                    // and 4 chances in 100.
                    if (DieRoll < 2)
                    {
                        opp = opp.RewriteBadGuy("The Creeper in the Dark", 20, 20, 0, .95, 6, 2, 2, purseRng.Next(11), 0, measly, pointyStick, noArmor, "From the far corner of the room emerges a creeper in the dark. He begins closing in with a weapon pointed at you.");

                    }
                    else if (DieRoll < 4)
                    {
                        opp = opp.RewriteBadGuy("An Aggressive Peace Monger", 40, 40, 2, .85, 8, 4, 3, purseRng.Next(10, 21), 1, measly, noWeapon, noArmor, "An Aggressive Peace Monger approaches with determination in his eyes. He forcefully encourages you to fall into line!");
                    }
                    else if (DieRoll < 8)
                    {
                    
                    opp = opp.RewriteBadGuy("A Big Burly Brute", 60, 60, 2, .85, 10, 6, 2, purseRng.Next(10, 21), 2, potion, club, noArmor, "A Big, Burly Brute grunts as he charges at you with a club!");
                   
                    }
                }
            #endregion
            #region TheSalamancasCousinIntro
            else if (ego.SalamancaCousinDefeated && DieRoll < 8)
            {
                // This branch needs the Creeper and the cousin beaten and FredDefeated false,
                // because with FredDefeated true any roll under 8 took the branch above. For
                // example, a roll of 5 brings the Peace Monger, and a roll of 2 brings the
                // Creeper.
                if (DieRoll < 4)
                {
                    opp = opp.RewriteBadGuy("The Creeper in the Dark", 20, 20, 0, .95, 6, 2, 2, purseRng.Next(11), 0, measly, pointyStick, noArmor, "From the far corner of the room emerges a creeper in the dark. He begins closing in with a weapon pointed at you.");

                }
                else if (DieRoll < 8)
                {
                    opp = opp.RewriteBadGuy("An Aggressive Peace Monger", 40, 40, 2, .85, 8, 4, 3, purseRng.Next(10, 21), 1, measly, noWeapon, noArmor, "An Aggressive Peace Monger approaches with determination in his eyes. He forcefully encourages you to fall into line!");
                }
            }
            #endregion
            else
            {
                // No encounter takes place, and nothing is printed or changed. This happens on any
                // roll of 16 or more, on any roll of 8 or more once the Creeper is beaten, and on
                // every roll when the Creeper is beaten but neither later flag is set.
                return;
            }
            Console.WriteLine(opp.BattleIntro);
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("Fight or Flee?");
            Console.WriteLine();
            Console.Write("> ");
            choice = Console.ReadLine();
            choice = choice.ToLower();
            // Lowercasing and trimming let inputs such as " Fight " match the exact "fight" and
            // "flee" checks below.
            choice = choice.Trim();
           
            while (keepGoing)
            {
                if (choice == "fight")
                {
                    keepGoing = false;
                    Console.WriteLine();
                    Console.WriteLine();
                    // The hero's weapon is named in the message unless its Name is exactly
                    // "Unarmed".
                    if (ego.EquippedWeapon.Name != "Unarmed")
                    {
                        Console.WriteLine("You take out your " + ego.EquippedWeapon.Name + " and prepare for battle.");
                    }
                    else
                    {
                        Console.WriteLine("You clench your fists and prepare for battle.");
                    }
                    Thread.Sleep(2000);
                    // dice goes by ref, so RunCombat rolls with the same Random instances created
                    // above.
                    RunCombat(ego, opp, potionBelt, equippableArmor, equippableWeapon, equippableShield, ref dice);
                    #region JanesProtectability
                    // Once the fight ends, whatever its outcome, the flag is cleared and one point
                    // is taken off ArmorClass.
                    if (ego.JanesProtectionActive)
                    {
                        ego.JanesProtectionActive = false;
                        ego.ArmorClass--;
                    }
                    #endregion                
                    // Death is checked first. If the hero is at zero or below, EgoDead runs and no
                    // loot is given, even if the foe also dropped to zero.
                    if (ego.CurrentHitPoints <= 0)
                    {
                        EgoDead(ego, equippableArmor, equippableShield, equippableWeapon, potionBelt, secondQuest);
                    }
                    else if (opp.CurrentHitPoints <= 0)
                    {
                        // The foe's name is recorded before the screen is cleared and the loot is
                        // paid out.
                        ego.LastDefeated = opp.Name;
                        Console.Clear();
                        // Only the wording depends on the crystal count: one, more than one, or
                        // none.
                        if (opp.BlueCrystals == 1)
                        {                       
                            Console.WriteLine("Searching the grotesque carcass, you find a single measly blue crystal; what a way to make a living!");                 
                        }
                        else if (opp.BlueCrystals > 1)
                        {                            
                            Console.WriteLine("Searching the grotesque carcass, you find " + opp.BlueCrystals + " blue crystals, which you take.");                      
                        }
                        else if (opp.BlueCrystals == 0)
                        {                        
                            Console.WriteLine("Searching the grotesque carcass, you find " + opp.BlueCrystals + " blue crystals. Must've been the big loser at last night's poker game.");              
                        }
                        // The foe's crystals are added in every case, including when the count is
                        // zero.
                        ego.BlueCrystals = ego.BlueCrystals + opp.BlueCrystals;
                        Thread.Sleep(3000);
                        Console.WriteLine();
                        // A null Name marks an empty slot, as with noWeapon and noArmor. When both
                        // are null no present message is shown.
                        if ((opp.Weapon.Name == null) && (opp.Armor.Name != null))
                        {
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("And the enemy left a present!");
                            Console.WriteLine();
                            Console.WriteLine("The " + opp.Armor.Name + " looks useful. You take it.");
                            equippableArmor.Add(opp.Armor);
                        }
                        else if ((opp.Weapon.Name != null) && (opp.Armor.Name == null))
                        {
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("And the enemy left a present!");
                            Console.WriteLine();
                            Console.WriteLine("The " + opp.Weapon.Name + " looks useful. You take it.");
                            // The list is not checked for duplicates. Each Creeper or Brute
                            // defeated adds another Pointy Stick or Club.
                            equippableWeapon.Add(opp.Weapon);
                        }
                        else if ((opp.Weapon.Name != null) && (opp.Armor.Name != null))
                        {
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("And the enemy left some presents!");
                            Console.WriteLine();
                            Console.WriteLine("The " + opp.Weapon.Name + " and " + opp.Armor.Name + " look useful. You take them.");
                            equippableWeapon.Add(opp.Weapon);
                            // When a foe holds both a weapon and armor, each goes to its own list.
                            equippableArmor.Add(opp.Armor);                            
                        }
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        // Waits for ENTER so the loot text stays on screen before it is cleared.
                        Console.ReadLine();
                        Console.Clear();
                    }
                }
                else if (choice == "flee")
                {
                    // Only the first flee attempt succeeds. While JustFled is still set, the
                    // branch below refuses the flee and prompts again.
                    if (!ego.JustFled)
                    {
                        keepGoing = false;
                        // The move and the flag are set before the parting attack. If that attack
                        // brings HP to zero, EgoDead below moves the hero to F7 instead.
                        ego.Location = ego.FleeLocation;
                        ego.JustFled = true;
                        // Next(1, 101) below 25 means a roll of 1 to 24, so the foe gets a parting
                        // attack 24 times in 100.
                        if (percentileRng.Next(1, 101) < 25)
                        {
                            // DieRoll is reused here for a d20 of 1 to 20, compared against the
                            // hero's ArmorClass.
                            DieRoll = dice.TwentySidedDie.Next(1, 21);

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("Before you can escape, " + opp.Name + " gets in an attack!");
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write(opp.Name + " attacks you, ");
                            #region BadGuyAttackflee
                            // A roll of 20 is left to the critical branch below. For example, with
                            // ArmorClass 12, a roll of 15 hits and a roll of 11 misses. With
                            // ArmorClass above 20, only a 20 lands.
                            if (DieRoll >= ego.ArmorClass && DieRoll < 20)
                            {
                                // The upper bound is exclusive, so this rolls the die and adds
                                // Damage. Example: DamageDie 6 and Damage 2 give 3 to 8.
                                damage = dice.DamageDice.Next(1, opp.DamageDie + 1) + opp.Damage;
                                Console.Write("and hits for " + damage + " damage!");
                                ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            if (DieRoll == 20)
                            {
                                // Like the normal hit, the crit adds Damage after the die, then
                                // scales by the foe's CritMultiplier, then by the hero's
                                // CritResist, and rounds. Example: multiplier 2, roll 4, Damage 2,
                                // resist 0.95 gives 2*6*0.95 = 11.4, which rounds to 11.
                                damage = (int)Math.Round(opp.CritMultiplier * (dice.DamageDice.Next(1, opp.DamageDie + 1) + opp.Damage) * ego.CritResist);
                                Console.Write("and critically hits for " + damage + " damage!");
                                ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            else if (DieRoll < ego.ArmorClass)
                            {
                                Console.Write("but misses!");
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            #endregion
                            // A parting attack that brings HP to zero kills the hero, as a lost
                            // fight does.
                            if (ego.CurrentHitPoints <= 0)
                            {
                                // The hero has already been moved to FleeLocation at this point,
                                // so EgoDead runs after the move.
                                Console.Clear();
                                Console.WriteLine("...Well that didn't work out.");
                                Thread.Sleep(1000);
                                Console.WriteLine();
                                Console.WriteLine("Press ENTER to continue");
                                Console.ReadLine();
                                EgoDead(ego, equippableArmor, equippableShield, equippableWeapon, potionBelt, secondQuest);
                            }

                        }
                        else
                        {
                            // The other 76 in 100 flees end here with no damage taken.
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("You escape before " + opp.Name + " could get in an attack.");
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();

                        }
                    }
                    else if (ego.JustFled)
                    {
                        // keepGoing stays true, so the new input goes back through the loop.
                        // Typing "flee" again lands here once more, and only "fight" ends the
                        // encounter.
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine("There's something right behind you! Looks like you only have one option here.");
                        Console.WriteLine();
                        Console.Write("Well?");
                        Console.WriteLine();
                        Console.WriteLine("> ");
                        choice = Console.ReadLine();
                        choice = choice.ToLower();
                        choice = choice.Trim();
                    }
                }
                else
                {
                    
                    // Any other input, including an empty line, gets this reply and a fresh
                    // prompt.
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("OH HO! You've uncovered the super secret hidden battle option! You now can use " + '\u0022' + choice + '\u0022' + " in all fights from here on!");
                    Console.WriteLine();
                    Console.WriteLine("Not really. No hidden parser secret or joke here. Just pick one.");
                    Console.WriteLine();
                    Console.Write("> ");
                    choice = Console.ReadLine();
                    choice = choice.ToLower();
                    choice = choice.Trim();
                    Console.WriteLine();
                }
            }           
        }

    }
}
