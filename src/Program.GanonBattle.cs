/*
 * Runs the final boss fight as a console loop in which each pass is one round. A round applies any
 * pending healing ticks, takes the player's action, gives the ally a scripted turn, rolls the
 * boss's move from its health fraction and a die, marks anyone newly knocked out, ticks damage
 * over time and then checks for a win or a loss. The player's Stats and the BadGuyStats object are
 * changed in place, while the ally's hit points, armor class and potions live only in locals. The
 * command string carries the round's outcome: "Complete" lets the ally and the boss act, while
 * "incomplete" makes the step a free action. A knocked-out fighter is marked by setting hit points
 * to -32001, which separates a fresh fall from an old one.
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
        /// Returns only after battle is set false, which happens on a win, when both fighters are
        /// marked fallen, or on a flee. ego and badGuy are changed directly: hit points, armor
        /// class, effect counters, location and, if the boss empowers, the boss's AC and Damage.
        /// potionBelt loses each potion that is used. The three equipment lists are printed,
        /// searched by name and passed to the equip helpers.
        /// </summary>
        static void GanonBattle(Stats ego, BadGuyStats badGuy, List<Potion> potionBelt, List<Armor> equippableArmor, List<Weapon> equippableWeapon, List<Shield> equippableShield)
        {
            // One generator serves every roll in the fight: player attacks, flurry swings, the
            // ally's turn, the boss's move and target choice, and the boss's damage.
            var random = new Random();
            bool battle = true;

            // Tracks the +1 AC stance that both sides take. It decides which menu label is shown,
            // and it lets the stance be undone exactly once, either when the player switches back,
            // when the fight is won or lost, or after the loop.
            bool fightingDefensively = false;
            // Set when the player spends a turn on Defend, so that the +5 AC can be taken back
            // once. It is cleared at the start of the next pass, or the AC is removed after the
            // loop if the fight ends first.
            bool defended = false;

            // Holds the player's typed text at first, then is rewritten to one of three markers.
            // "Complete" means the turn was spent, so the ally and the boss act and damage over
            // time ticks. "incomplete" means nothing is spent. "fight" passes a stance change on
            // to the attack block. Every later stage of the round branches on this value.
            string command;

            // Keeps the inventory sub-menu open. Only Return or a successful potion use clears it,
            // so inspecting, equipping or a failed use leaves the player in the menu.
            bool invOpen;

            int attackRoll = 1;
            int actualDamage = 0;

            // The boss's hit points as a fraction of its maximum, from 0 to 1. It is recomputed at
            // the start of each boss turn and selects among empowering, normal attacks, drinking a
            // potion and the low-health barrage.
            double badGuyHealthPct = 1;

            // Reused for three things: the 1 to 10 move roll, the -1 marker for a reflected beam,
            // and in the barrage the 1 to 20 strike value that counts down once per pass.
            int ganonAtk = 1;
            // The extra damage from the boss's special move. It is added to the boss's own die
            // roll and Damage on a normal hit.
            int ganonDamage = 1;

            // Set the first time the boss empowers, so this can happen only once per fight. From
            // then on, a roll of 19 on any of the boss's attacks counts as a natural 20.
            bool ganonEmpowered = false;

            // The en-US TextInfo with no user overrides. It is used only for ToTitleCase, so that
            // inventory input and potion names are compared in the same capitalisation.
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
            // Jesse's HP and AC are kept in locals rather than a stats object. jesseHP also
            // encodes his knocked-out state through the -32001 sentinel.
            int jesseHP = 150;
            // The ally's fixed armor class. A boss roll at or above 4 hits the ally, so only rolls
            // of 1 to 3 miss.
            int jesseAC = 4;
            // Heals the ally can still drink. Each one adds 30 HP with no cap and costs the ally's
            // turn, so three are available per fight.
            int jessePotions = 3;

            // 0 means the player and 1 means the ally. It is rerolled every boss turn and is
            // forced onto whichever side is still standing.
            int ganonTarget = 0;

            // Each pass is one full round, and the round's stages always run in the same order.
            // The effects that end the fight are checked at the bottom of the pass, so a round
            // that ends the fight still finishes its remaining stages first.
            while (battle)
            {
                //begin your turn by processing any ongoing hot effects
                if (ego.HotActive > 0)
                {
                    Console.WriteLine();
                    Console.WriteLine();


                    // HotActive encodes both the tier and the ticks left. Values 1 and 2 heal 10,
                    // 3 and 4 heal 15, and 5 and 6 heal 25. Each tier yields exactly two ticks: 4
                    // heals 15 and drops to 3, then 3 heals 15, is reset to 1 and drops to 0. A
                    // heal that would pass the maximum sets HP to the maximum instead. For
                    // example, with a maximum of 100 and current HP of 92, 92 is not below 90, so
                    // HP becomes 100.
                    if (ego.HotActive < 3)
                    {
                        if (ego.CurrentHitPoints < (ego.MaxHitPoints - 10))
                        {
                            ego.CurrentHitPoints = ego.CurrentHitPoints + 10;
                            Console.WriteLine("You feel the soothing effects of your potion. You regain 10 HP!");
                        }
                        else
                        {
                            ego.CurrentHitPoints = ego.MaxHitPoints;
                            Console.WriteLine("You feel the soothing effects of your potion. Your HP are maxed out!");
                        }
                    }
                    else if (ego.HotActive < 5)
                    {
                        if (ego.CurrentHitPoints < (ego.MaxHitPoints - 15))
                        {
                            ego.CurrentHitPoints = ego.CurrentHitPoints + 15;
                            Console.WriteLine("You feel the soothing effects of your potion. You regain 15 HP!");
                        }
                        else
                        {
                            ego.CurrentHitPoints = ego.MaxHitPoints;
                            Console.WriteLine("You feel the soothing effects of your potion. Your HP are maxed out!");
                        }

                        // Resetting the lower value of a tier to 1 makes the shared decrement
                        // below end the effect. Without it, a 3 would fall to 2 and go on to heal
                        // two more times at the 10 HP tier.
                        if (ego.HotActive == 3)
                        {
                            ego.HotActive = 1;
                        }
                    }
                    else if (ego.HotActive < 7)
                    {
                        if (ego.CurrentHitPoints < (ego.MaxHitPoints - 25))
                        {
                            ego.CurrentHitPoints = ego.CurrentHitPoints + 25;
                            Console.WriteLine("You feel the soothing effects of your potion. You regain 25 HP!");
                        }
                        else
                        {
                            ego.CurrentHitPoints = ego.MaxHitPoints;
                            Console.WriteLine("You feel the soothing effects of your potion. Your HP are maxed out!");
                        }

                        if (ego.HotActive == 5)
                        {
                            ego.HotActive = 1;
                        }
                    }




                    //decrement the turns left for the actual HoT spell here (all spells decrement)
                    ego.HotActive--;
                    Console.WriteLine();

                    // Pauses so the heal message stays visible before the screen is cleared for
                    // the round's menu.
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                string badGuyHPStatus;

                // Clearing at the start of every round means all the text from the previous
                // round's stages disappears once this pass begins.
                Console.Clear();



                // The +5 AC from Defend lasts only until the start of the player's next turn.
                // Removing it here, before any new action, keeps AC from stacking. A fight that
                // ends first takes it back after the loop.
                if (defended == true)
                {
                    ego.ArmorClass = ego.ArmorClass - 5;
                    defended = false;
                }

                // The boss's line shows the text returned for its maximum and current hit points,
                // while the player's own line below shows both numbers directly.
                badGuyHPStatus = GetHealthDescriptionInGanonBattle(badGuy.MaxHitPoints, badGuy.CurrentHitPoints);

                // A player below -32000 carries the fallen mark. If the ally is not also marked,
                // the menu is skipped, and command is forced to "Complete" so that the ally's
                // turn, the boss's turn and the damage-over-time tick still run with no input from
                // the player.
                if ((ego.CurrentHitPoints < -32000) && (jesseHP >= -32000))
                {
                    command = "Complete";
                    Console.WriteLine(badGuy.Name + "'s Status: " + badGuyHPStatus);
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You have fallen, but Jesse continues the fight!");
                    Thread.Sleep(2500);
                    Console.WriteLine();
                    Console.WriteLine();
                }
                else
                {
                    Console.WriteLine("Your Hit Points: " + ego.CurrentHitPoints.ToString() + " / " + ego.MaxHitPoints.ToString());

                    Console.WriteLine(badGuy.Name + "'s Status: " + badGuyHPStatus);
                    Console.WriteLine();

                    Console.WriteLine();

                    Console.WriteLine();

                    Console.WriteLine("What will you do?");
                    Console.WriteLine("-------------------");

                    Console.WriteLine("Inventory");
                    Console.WriteLine("Attack");

                    Console.WriteLine("Defend");

                    if (fightingDefensively == false)
                    {
                        Console.WriteLine("Fight defensively");
                    }
                    if (fightingDefensively == true)
                    {
                        Console.WriteLine("Fight normally");
                    }

                    Console.WriteLine("Flee");

                    Console.WriteLine();

                    Console.WriteLine();

                    Console.Write("Your action: ");

                    command = Console.ReadLine();

                    // Lowercasing makes the top-level commands case-insensitive. For example,
                    // "Defend" and "DEFEND" both become "defend".
                    command = command.ToLower();

                    // The inventory is a nested loop. It returns command as "incomplete" after
                    // Return, which costs no turn, or as "Complete" after a potion is used, which
                    // does cost the turn.
                    if (command == "inventory")
                    {
                        invOpen = true;

                        while (invOpen == true)
                        {
                            Console.WriteLine();
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine("Equipment:");
                            Console.WriteLine("Weapon: " + ego.EquippedWeapon.Name);
                            Console.WriteLine("Armor: " + ego.EquippedArmor.Name);
                            // A shield named "Forearm" is displayed as having no shield, and the
                            // same name is left out of the inventory list below.
                            if (ego.EquippedShield.Name != "Forearm")
                            {
                                Console.WriteLine("Shield: " + ego.EquippedShield.Name);
                            }
                            else
                            {
                                Console.WriteLine("Shield: None");
                            }
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("Inventory:");
                            Console.WriteLine();

                            foreach (Armor armor in equippableArmor)
                            {
                                Console.WriteLine(armor.Name);
                            }

                            foreach (Weapon weapon in equippableWeapon)
                            {
                                // The "Unarmed" entry is hidden from the list but stays in
                                // equippableWeapon, so it can still be matched by name when
                                // equipping or inspecting.
                                if (weapon.Name == "Unarmed")
                                {
                                    continue;
                                }
                                Console.WriteLine(weapon.Name);
                            }

                            foreach (Shield shield in equippableShield)
                            {
                                if (shield.Name == "Forearm")
                                {
                                    continue;
                                }
                                Console.WriteLine(shield.Name);
                            }

                            foreach (Potion potion in potionBelt)
                            {
                                Console.WriteLine(potion.Name);
                            }

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("Use");
                            Console.WriteLine("Inspect");
                            Console.WriteLine("Equip");
                            Console.WriteLine();
                            Console.WriteLine("Return");
                            Console.WriteLine();
                            Console.Write("> ");
                            command = Console.ReadLine();

                            // The input is lowercased before title-casing because ToTitleCase
                            // leaves words that are entirely uppercase unchanged. For example,
                            // "USE VIAL OF CORROSIVE" becomes "use vial of corrosive" and then
                            // "Use Vial Of Corrosive".
                            command = command.ToLower();
                            command = textInfo.ToTitleCase(command);

                            // Leaving the menu marks the step "incomplete", so the top-level menu
                            // runs again next pass without the ally or the boss acting.
                            if (command == "Return")
                            {
                                command = "incomplete";
                                invOpen = false;
                            }
                            else if (command.StartsWith("Use "))
                            {
                                // StartsWith guarantees the prefix is at index 0, so this removes
                                // exactly the first four characters. For example, "Use Vial Of
                                // Corrosive" becomes "Vial Of Corrosive".
                                string itemToUse = command.Remove(command.IndexOf("Use "), 4);

                                // Armor, weapons and shields can be named here but have no use
                                // effect, so the turn is not spent. These names are compared as
                                // stored, without title-casing, so the stored name has to equal
                                // the title-cased input exactly.
                                foreach (Armor armor in equippableArmor)
                                {
                                    string itemName = armor.Name;
                                    if (itemToUse == itemName)
                                    {
                                        command = "incomplete";
                                        Console.WriteLine();
                                        Console.WriteLine();
                                        Console.WriteLine("Nothing happens.");
                                        Console.WriteLine();
                                        Console.Write("Press ENTER to continue");
                                        Console.ReadLine();
                                        break;
                                    }
                                }

                                foreach (Weapon weapon in equippableWeapon)
                                {
                                    string itemName = weapon.Name;
                                    if (itemToUse == itemName)
                                    {
                                        command = "incomplete";
                                        Console.WriteLine();
                                        Console.WriteLine();
                                        Console.WriteLine("Nothing happens.");
                                        Console.WriteLine();
                                        Console.Write("Press ENTER to continue");
                                        Console.ReadLine();
                                        break;
                                    }
                                }

                                foreach (Shield shield in equippableShield)
                                {
                                    string itemName = shield.Name;
                                    if (itemToUse == itemName)
                                    {
                                        command = "incomplete";
                                        Console.WriteLine();
                                        Console.WriteLine();
                                        Console.WriteLine("Nothing happens.");
                                        Console.WriteLine();
                                        Console.Write("Press ENTER to continue");
                                        Console.ReadLine();
                                        break;
                                    }
                                }

                                // Potion names are title-cased before the comparison so they match
                                // the title-cased input. For example, "Light Vial of Corrosive"
                                // becomes "Light Vial Of Corrosive", which is what "use light vial
                                // of corrosive" turns into.
                                foreach (Potion potion in potionBelt)
                                {
                                    string itemName = textInfo.ToTitleCase(potion.Name);
                                    if (itemToUse == itemName)
                                    {
                                        command = "Complete";
                                        invOpen = false;
                                        // The potion is removed while the foreach is still
                                        // running, and the break below exits before the enumerator
                                        // advances again. A List<T> enumerator that advances after
                                        // the list has changed throws InvalidOperationException.
                                        potionBelt.Remove(potion);
                                        // Positive potency means a drinkable heal. The named
                                        // corrosive vials start a damage-over-time effect.
                                        // Anything else goes to ThrowPotionAtBadGuyInGanonBattle.
                                        if (potion.Potency > 0)
                                        {
                                            DrinkSoothingPotionForEgoInGanonBattle(ego, potion);
                                        }
                                        else
                                        if ((potion.Name == "Light Vial of Corrosive") || (potion.Name == "Vial of Corrosive") || (potion.Name == "Greater Vial of Corrosive"))
                                        {
                                            // The corrosive tiers use the same two-tick encoding
                                            // as healing. A value of 2 deals 5 twice, 4 deals 10
                                            // twice and 6 deals 20 twice. These ticks happen in
                                            // the damage-over-time step after the boss's turn, and
                                            // this assignment replaces any effect already running.
                                            if (potion.Name == "Light Vial of Corrosive") { ego.DotActive = 2; }
                                            if (potion.Name == "Vial of Corrosive") { ego.DotActive = 4; }
                                            if (potion.Name == "Greater Vial of Corrosive") { ego.DotActive = 6; }
                                            Console.WriteLine("____________________________________________________");
                                            Console.WriteLine();
                                            Console.WriteLine();
                                            Console.WriteLine("You throw the " + potion.Name + " at " + badGuy.Name + " and it bursts onto his skin!");
                                            Console.WriteLine();
                                            Console.Write("Press ENTER to continue");
                                            Console.ReadLine();
                                        }
                                        else
                                        {
                                            ThrowPotionAtBadGuyInGanonBattle(badGuy, potion);
                                        }

                                        break;
                                    }
                                }


                                // Neither marker was set, so no list held the name. The step is
                                // then treated as free, and the player stays in the menu.
                                if ((command != "Complete") && (command != "incomplete"))
                                {
                                    command = "incomplete";
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine("Let's get one thing straight, OK? You don't have that, it's not usable here, or you just plain typed something that didn't make sense.");
                                    Console.WriteLine("Whichever the case -- stop trying to use it. You're looking silly in front of the bad guy.");
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                            }
                            else if (command == "Use")
                            {
                                command = "incomplete";
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("Use? Use WHAT?!");
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            else if (command == "Equip")
                            {
                                command = "incomplete";
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("Oops! You equipped something that we weren't expecting. Whatever it was, you don't need to do it to finish the game.");
                                Console.WriteLine();
                                Console.WriteLine("Try taking a different approach to the situation.");
                                Console.WriteLine();
                                Console.WriteLine("Error 4. SCI Version 1.001.050");
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("Had you going there, didn't I? But seriously -- next time try saying what you want to equip.");
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();

                            }
                            else if (command.StartsWith("Equip "))
                            {


                                // Removes the six-character "Equip " prefix. For example, "Equip
                                // Iron Sword" becomes "Iron Sword".
                                string itemToEquip = command.Remove(command.IndexOf("Equip "), 6);


                                // Equipping is a free action: the marker stays "incomplete" and
                                // the menu stays open. The helpers receive ego and the matching
                                // list, and the weapon helper receives all three lists.
                                foreach (Armor armor in equippableArmor)
                                {
                                    string itemName = armor.Name;
                                    if (itemToEquip == itemName)
                                    {
                                        command = "incomplete";
                                        GetDressed(ego, armor, equippableArmor);
                                        break;
                                    }
                                }

                                foreach (Weapon weapon in equippableWeapon)
                                {
                                    string itemName = weapon.Name;
                                    if (itemToEquip == itemName)
                                    {

                                        command = "incomplete";
                                        GetEquipped(ego, weapon, equippableWeapon, equippableArmor, equippableShield);
                                        break;

                                    }
                                }

                                foreach (Shield shield in equippableShield)
                                {
                                    string itemName = shield.Name;
                                    if (itemToEquip == itemName)
                                    {

                                        command = "incomplete";
                                        GetStrapped(ego, shield, equippableShield);
                                        break;
                                    }
                                }

                                // Reached only when no armor, weapon or shield name matched.
                                if ((command != "Complete") && (command != "incomplete"))
                                {
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine("Let's get one thing straight, OK? You don't have that, it's not equippable, or you just plain typed something that didn't make sense.");
                                    Console.WriteLine("Whichever the case -- stop trying to put that on. It makes you look silly.");
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }



                            }
                            else if (command == "Inspect")
                            {
                                command = "incomplete";
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("-or gadget DOO DOO DOO DOO DOO DOOOO DOOOOOOO!");
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();

                            }
                            else if (command.StartsWith("Inspect "))
                            {


                                // Removes the eight-character "Inspect " prefix before the name
                                // lookup.
                                string itemToInspect = command.Remove(command.IndexOf("Inspect "), 8);

                                // Inspecting any kind of item is free and keeps the menu open.
                                // Armor shows reduction and crit resist, weapons show damage bonus
                                // and crit multiplier, and shields show AC and crit resist.
                                foreach (Armor armor in equippableArmor)
                                {
                                    string itemName = armor.Name;
                                    if (itemToInspect == itemName)
                                    {
                                        command = "incomplete";
                                        Console.WriteLine();
                                        Console.WriteLine();
                                        Console.WriteLine(armor.Description);
                                        Console.WriteLine();
                                        Console.WriteLine(armor.Name);
                                        Console.WriteLine("Dmg Reduction: " + armor.DamageReduction + "  " + "Crit Resist: " + armor.CritResist);
                                        Console.WriteLine();
                                        Console.Write("Press ENTER to continue");
                                        Console.ReadLine();
                                        break;

                                    }
                                }

                                foreach (Weapon weapon in equippableWeapon)
                                {
                                    string itemName = weapon.Name;
                                    if (itemToInspect == itemName)
                                    {
                                        command = "incomplete";
                                        Console.WriteLine();
                                        Console.WriteLine();
                                        Console.WriteLine(weapon.Description);
                                        Console.WriteLine();
                                        Console.WriteLine(weapon.Name);
                                        Console.WriteLine("Damage Bonus: " + weapon.Damage + "  " + "Crit Multiplier: " + weapon.CritMultiplier);
                                        Console.WriteLine();
                                        Console.Write("Press ENTER to continue");
                                        Console.WriteLine();
                                        Console.ReadLine();
                                        break;

                                    }
                                }

                                foreach (Shield shield in equippableShield)
                                {
                                    string itemName = shield.Name;
                                    if (itemToInspect == itemName)
                                    {
                                        command = "incomplete";
                                        Console.WriteLine();
                                        Console.WriteLine();
                                        Console.WriteLine(shield.Description);
                                        Console.WriteLine();
                                        Console.WriteLine(shield.Name);
                                        Console.WriteLine("AC: " + shield.ArmorClass + "  " + "Crit Resist: " + shield.CritResist);
                                        Console.WriteLine();
                                        Console.Write("Press ENTER to continue");
                                        Console.ReadLine();
                                        break;

                                    }
                                }

                                // Potions are matched in title case, as in Use, and show only
                                // their description.
                                foreach (Potion potion in potionBelt)
                                {
                                    string itemName = textInfo.ToTitleCase(potion.Name);
                                    if (itemToInspect == itemName)
                                    {
                                        command = "incomplete";
                                        Console.WriteLine();
                                        Console.WriteLine();
                                        Console.WriteLine(potion.Description);
                                        Console.WriteLine();
                                        Console.Write("Press ENTER to continue");
                                        Console.ReadLine();
                                        break;

                                    }
                                }

                                // An unmatched name sets "Complete" here, but the menu loop is
                                // still running, so the next input replaces the marker before
                                // anything outside the menu reads it.
                                if ((command != "Complete") && (command != "incomplete"))
                                {
                                    command = "Complete";
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine("Are we reading from the same inventory sheet?");
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }



                            }
                        }



                    }


                    // Entering the stance raises both sides' AC by 1 and then rewrites command to
                    // "fight". The attack block below then runs in the same turn, so changing
                    // stance does not cost the attack. Typing this label while already in the
                    // stance matches neither block and falls to the fallback message.
                    if ((command == "fight defensively") && (fightingDefensively == false))
                    {
                        command = "fight";

                        Console.WriteLine();
                        Console.WriteLine();

                        Console.WriteLine("You begin fighting defensively. Both you and your opponent gain 1 AC.");

                        ego.ArmorClass = (ego.ArmorClass + 1);
                        badGuy.ArmorClass = (badGuy.ArmorClass + 1);

                        fightingDefensively = true;

                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }


                    // Leaving the stance reverses the +1 on both sides and also hands off to the
                    // attack block as "fight".
                    if ((command == "fight normally") && (fightingDefensively == true))
                    {
                        command = "fight";

                        Console.WriteLine();
                        Console.WriteLine();

                        Console.WriteLine("You begin fighting normally. Both your and your opponent's ACs return to normal.");

                        ego.ArmorClass = (ego.ArmorClass - 1);
                        badGuy.ArmorClass = (badGuy.ArmorClass - 1);
                        fightingDefensively = false;

                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }

                    // Defend spends the turn without attacking. The +5 still applies when the ally
                    // and the boss act later in this pass.
                    if (command == "defend")
                    {
                        command = "Complete";
                        // The AC is removed at the start of the next loop pass, or after the loop
                        // if the fight ends, so it still protects during Ganon's turn.
                        defended = true;

                        Console.WriteLine();

                        Console.WriteLine();

                        Console.WriteLine("You take a defensive stance. You gain 5 AC.");
                        ego.ArmorClass = ego.ArmorClass + 5;

                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }


                    // "attack", "fight" and "kill" are synonyms, and "fight" is also what a stance
                    // change rewrites to. Every path through this block sets "Complete", so the
                    // ally and the boss always get their turns after it.
                    if ((command == "attack") || (command == "fight") || (command == "kill"))
                    {
                        command = "Complete";

                        // Next(1, 21) returns 1 to 20 because the upper bound is exclusive, which
                        // models a d20.
                        attackRoll = random.Next(1, 21);

                        Console.WriteLine();

                        Console.WriteLine();

                        // Only the flavour verb depends on the weapon class. A class other than
                        // these four prints no verb before the hit or miss text.
                        if (ego.EquippedWeapon.Class == "Piercing")
                        {
                            Console.Write("You stab at " + badGuy.Name + ", ");
                        }
                        else if (ego.EquippedWeapon.Class == "Ranged")
                        {
                            Console.Write("You shoot at " + badGuy.Name + ", ");
                        }
                        else if (ego.EquippedWeapon.Class == "Polearm")
                        {
                            Console.Write("You jab at " + badGuy.Name + ", ");
                        }
                        else if (ego.EquippedWeapon.Class == "SlashBash")
                        {


                            Console.Write("You swing at " + badGuy.Name + ", ");
                        }

                        Thread.Sleep(1500);

                        // The boss's AC is lowered by the player's ToHitMod. For example, with AC
                        // 15 and ToHitMod 3, rolls of 12 to 19 hit. A 20 is left to the
                        // critical-hit branch below so that it is not counted twice.
                        if ((attackRoll >= (badGuy.ArmorClass - ego.ToHitMod)) && (attackRoll < 20))
                        {

                            // A hit with the weapon named "Assassin's Dagger" starts a two-tick,
                            // 5-damage effect through the same counter the corrosive vials use.
                            if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                            {
                                ego.DotActive = 2;

                            }

                            // A hit with the weapon named "Pogo Stick" arms the flurry loop below
                            // by adding 5 to ego.Flurry.
                            if (ego.EquippedWeapon.Name == "Pogo Stick")
                            {
                                ego.Flurry = ego.Flurry + 5;
                            }

                            // Next(1, DamageDie + 1) rolls 1 to DamageDie. For example, with
                            // DamageDie 8 and Damage 3, a hit deals 4 to 11.
                            actualDamage = random.Next(1, ego.DamageDie + 1) + ego.Damage;

                            Console.Write("and hit for " + actualDamage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                            Console.WriteLine();
                            Console.WriteLine();

                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        // A natural 20 is always a critical hit, whatever the boss's AC. The
                        // weapon effects are applied here too because the ordinary hit branch
                        // excludes 20.
                        if (attackRoll == 20)
                        {
                            if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                            {
                                ego.DotActive = 2;
                            }

                            if (ego.EquippedWeapon.Name == "Pogo Stick")
                            {
                                ego.Flurry = ego.Flurry + 5;
                            }

                            // The base roll is scaled by the player's multiplier and the boss's
                            // CritResist, then rounded. Math.Round rounds midpoints to even, so a
                            // multiplier of 2, a base of 7 and a CritResist of 0.75 give 10.5,
                            // which becomes 10.
                            actualDamage = (int)Math.Round(ego.CritMultiplier * (random.Next(1, ego.DamageDie + 1) + ego.Damage) * badGuy.CritResist);
                            Console.Write("and critically hit for " + actualDamage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (attackRoll < (badGuy.ArmorClass - ego.ToHitMod))
                        {
                            Console.Write("but miss!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }


                        // Each extra swing needs the boss's AC plus the current Flurry, minus
                        // ToHitMod. Each hit adds 5, so the next swing is harder. A miss sets
                        // Flurry to 0 and ends the loop, while a natural 20 always continues it.
                        while (ego.Flurry > 0)
                        {
                            attackRoll = random.Next(1, 21);

                            Console.WriteLine();

                            Console.WriteLine();

                            Console.Write("Your pogo stick executes a FLURRY of attacks on " + badGuy.Name + ", ");

                            Thread.Sleep(1500);

                            // For example, with AC 15, ToHitMod 3 and Flurry 5, a swing needs 17
                            // or more. After one hit, Flurry is 10 and the threshold is 22, so
                            // from then on only a natural 20 keeps the flurry going.
                            if ((attackRoll >= ((badGuy.ArmorClass + ego.Flurry) - ego.ToHitMod)) && (attackRoll < 20))
                            {

                                ego.Flurry = ego.Flurry + 5;

                                actualDamage = random.Next(1, ego.DamageDie + 1) + ego.Damage;

                                Console.Write("and hits for " + actualDamage.ToString() + " damage!");
                                badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                                Console.WriteLine();
                                Console.WriteLine();

                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            else if (attackRoll == 20)
                            {
                                ego.Flurry = ego.Flurry + 5;

                                actualDamage = (int)Math.Round(ego.CritMultiplier * (random.Next(1, ego.DamageDie + 1) + ego.Damage) * badGuy.CritResist);
                                Console.Write("and critically hits for " + actualDamage.ToString() + " damage!");
                                badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            else if (attackRoll < ((badGuy.ArmorClass + ego.Flurry) - ego.ToHitMod))
                            {
                                // Resetting Flurry here is the only way this loop ends. Without
                                // it, the loop would keep rolling until a natural 20 came up,
                                // forever if it never did.
                                ego.Flurry = 0;
                                Console.Write("but misses!");
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }




                        }


                    }

                    // Fleeing always succeeds, but the boss first gets one free attack. The marker
                    // is "incomplete", so the ally's turn, the boss's scripted turn and the
                    // damage-over-time tick are all skipped this pass.
                    if (command == "flee")
                    {
                        command = "incomplete";
                        // Clearing the damage-over-time counter means a later fight does not start
                        // with the boss still taking corrosive damage from this one.
                        ego.DotActive = 0;

                        Console.WriteLine();

                        Console.WriteLine();

                        Console.WriteLine("Before you can escape, " + badGuy.Name + " gets in an attack!");
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();

                        Console.WriteLine();

                        Console.WriteLine();

                        Console.Write(badGuy.Name + " attacks you, ");

                        Thread.Sleep(1500);

                        // The loop ends at the bottom of this pass. JustFled and the move to
                        // FleeLocation tell the caller how the fight ended.
                        battle = false;
                        ego.JustFled = true;

                        ego.Location = ego.FleeLocation;

                        attackRoll = random.Next(1, 21);

                        // The free attack is compared against the player's current AC, so an
                        // active defensive stance still counts here. A normal hit deals the boss's
                        // die plus its Damage.
                        if ((attackRoll >= ego.ArmorClass) && (attackRoll < 20))
                        {

                            actualDamage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage;
                            Console.Write("and hits for " + actualDamage.ToString() + " damage!");
                            ego.CurrentHitPoints = ego.CurrentHitPoints - actualDamage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        if (attackRoll == 20)
                        {
                            // Uses the same formula as a player critical hit, with the boss's
                            // multiplier and the player's CritResist.
                            actualDamage = (int)Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist);
                            Console.Write("and critically hits for " + actualDamage.ToString() + " damage!");
                            ego.CurrentHitPoints = ego.CurrentHitPoints - actualDamage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (attackRoll < ego.ArmorClass)
                        {
                            Console.Write("but misses!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }


                    }

                    // Any text that no block above turned into a marker lands here, including an
                    // unknown word or a stance label that does not match the current stance. The
                    // step is treated as free and repeats the menu.
                    if ((command != "Complete") && (command != "incomplete"))
                    {
                        command = "incomplete";
                        Console.WriteLine();

                        Console.WriteLine();

                        Console.WriteLine("That didn't do anything useful.");
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                }



                //Final Boss Scripted Turn Handling

                if ((command == "Complete") && (badGuy.CurrentHitPoints > 0))
                {



                    // The ally's behaviour depends on its own HP. Above 60 it uses an axe. From 1
                    // to 60 it drinks while potions remain, then switches to a gun. When it is
                    // marked -32001, none of the branches match and it does nothing.
                    if (jesseHP > 60)
                    {

                        attackRoll = random.Next(1, 21);

                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();

                        Console.WriteLine();

                        Console.Write("Jesse swings with an axe!");

                        Thread.Sleep(1500);

                        // The axe rolls against the boss's unmodified AC. For example, against AC
                        // 14, rolls of 14 to 19 hit and a 20 is a critical hit.
                        if ((attackRoll >= badGuy.ArmorClass) && (attackRoll < 20))

                        {

                            // Next(8, 16) gives 8 to 15 because the upper bound is exclusive.
                            actualDamage = random.Next(8, 16);

                            Console.Write(" And hits for " + actualDamage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                            Console.WriteLine();
                            Console.WriteLine();

                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        if (attackRoll == 20)
                        {
                            // A critical hit uses a fixed 1.5 multiplier on a fresh 8 to 15 roll,
                            // scaled by the boss's CritResist. For example, 12 becomes 18 at a
                            // CritResist of 1.
                            actualDamage = (int)Math.Round(1.5 * random.Next(8, 16) * badGuy.CritResist);

                            Console.Write(" And critically hits for " + actualDamage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                            Console.WriteLine();
                            Console.WriteLine();

                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (attackRoll < badGuy.ArmorClass)
                        {
                            Console.Write(" But misses!");
                            Console.WriteLine();
                            Console.WriteLine();

                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                    }
                    else if ((jesseHP > 0) && (jessePotions > 0))
                    {
                        // Spending a potion uses the ally's whole turn. For example, 55 HP becomes
                        // 85, which puts the ally back above 60 and onto the axe next round.
                        jesseHP = jesseHP + 30;
                        jessePotions--;

                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();

                        Console.WriteLine();

                        Console.WriteLine("Jesse drinks a healing potion, and suddenly looks healthier!");

                        Console.WriteLine();
                        Console.WriteLine();

                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    else if (jesseHP > 0)
                    {
                        // Reached when the ally has 1 to 60 HP and no potions left.
                        attackRoll = random.Next(1, 21);

                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();

                        Console.WriteLine();

                        Console.Write("Jesse pulls out a gun and fires!");

                        Thread.Sleep(1500);

                        // The gun is harder to hit with, because it needs the boss's AC plus 5.
                        // For example, against AC 14 only 19 hits normally, and a 20 is a critical
                        // hit.
                        if ((attackRoll >= badGuy.ArmorClass + 5) && (attackRoll < 20))

                        {

                            // Hits for 20 to 30, since Next(20, 31) excludes 31.
                            actualDamage = random.Next(20, 31);

                            Console.Write(" And hits for " + actualDamage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                            Console.WriteLine();
                            Console.WriteLine();

                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        if (attackRoll == 20)
                        {
                            actualDamage = (int)Math.Round(1.5 * random.Next(20, 31) * badGuy.CritResist);

                            Console.Write(" And critically hits for " + actualDamage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                            Console.WriteLine();
                            Console.WriteLine();

                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (attackRoll < (badGuy.ArmorClass + 5))
                        {
                            Console.Write(" But misses!");
                            Console.WriteLine();
                            Console.WriteLine();

                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                    }
                }



                //Ganon's turn

                if ((command == "Complete") && (badGuy.CurrentHitPoints > 0))
                {
                    // The cast to double is needed because int division would give 0 for any HP
                    // below the maximum. For example, 300 / 400 is 0.75 as a double but 0 as an
                    // int.
                    badGuyHealthPct = (double)badGuy.CurrentHitPoints / badGuy.MaxHitPoints;
                    // Picks the player (0) or the ally (1) with even odds before the checks below
                    // override the choice.
                    ganonTarget = random.Next(0, 2);

                    // Any HP at or below 0, including the -32001 mark, sends the boss's attack to
                    // the other fighter. If the player has fallen, the second check wins.
                    if (jesseHP <= 0) { ganonTarget = 0; }
                    if (ego.CurrentHitPoints <= 0) { ganonTarget = 1; }

                    // Selects the boss's move: 1 may empower, 1 or 2 is the shadow, 3 is the beam,
                    // 4 is the trident, 5 is the double swing, and 6 to 10 are a plain attack.
                    ganonAtk = random.Next(1, 11);

                    // Empowering needs the boss to be at or below 75% health and above 15%, a move
                    // roll of 1, and no earlier empowering. It lowers the boss's AC by 2 and
                    // raises its Damage by 5, and it uses up the boss's turn without an attack.
                    if ((badGuyHealthPct <= 0.75) && (badGuyHealthPct > 0.15) && (ganonAtk == 1) && (ganonEmpowered == false))
                    {
                        ganonEmpowered = true;
                        badGuy.ArmorClass = badGuy.ArmorClass - 2;
                        badGuy.Damage = badGuy.Damage + 5;

                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();

                        Console.WriteLine();

                        Console.Write("An image of the triforce of power appears on the back of Ganon's hand! His eyes flash a sickly yellow before turning to a deep, dark red.");
                        Thread.Sleep(3000);
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Ganon's damage increases!");
                        Thread.Sleep(500);
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Ganon's crit chance increases!");
                        Thread.Sleep(500);
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Ganon's AC decreases!");
                        Thread.Sleep(1000);
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine();

                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    else if (badGuyHealthPct > 0.15)
                    {
                        // The shadow's bonus is rolled from the player's own DamageDie and Damage.
                        // For example, with DamageDie 8 and Damage 3, it adds 4 to 11 to the
                        // boss's normal hit.
                        if (ganonAtk < 3)
                        {
                            ganonDamage = random.Next(1, ego.DamageDie + 1) + ego.Damage;
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();

                            Console.WriteLine();

                            if (ganonTarget == 1)
                            {
                                Console.WriteLine("Ganon conjures Jesse's shadow into a living being!");
                            }
                            else
                            {
                                Console.WriteLine("Ganon conjures your shadow into a living being!");
                            }
                            Thread.Sleep(2000);
                            Console.WriteLine();
                            if (ganonTarget == 1)
                            {
                                Console.Write("Jesse's shadow attacks, ");
                            }
                            else
                            {
                                Console.Write("Your shadow attacks, ");
                            }

                        }
                        else if (ganonAtk == 3)
                        {
                            // The beam adds 10 to 20 to the boss's hit damage.
                            ganonDamage = random.Next(10, 21);
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();

                            Console.WriteLine();

                            Console.WriteLine("Ganon draws a device of ancient origin, locks on, and unleashes a beam of incredible energy!");
                            Thread.Sleep(4000);

                            // Only the player, holding the shield named exactly "The Mirror
                            // Shield", can reflect the beam. Setting ganonAtk to -1 sends the
                            // attack below to the branch that damages the boss instead.
                            if ((ego.EquippedShield.Name == "The Mirror Shield") && (ganonTarget == 0))
                            {
                                ganonAtk = -1;
                                Console.WriteLine();
                                Console.WriteLine();

                                Console.WriteLine("Using your mirror shield, you slam the beam and reflect it back at him!");
                                Thread.Sleep(3000);
                                Console.WriteLine();

                                Console.Write("The beam comes at Ganon, ");
                            }
                            else
                            {
                                Console.WriteLine();
                                if (ganonTarget == 1)
                                {
                                    Console.Write("The beam comes at Jesse, ");
                                }
                                else
                                {
                                    Console.Write("The beam comes at you, ");
                                }
                            }
                        }
                        else if (ganonAtk == 4)
                        {
                            // The trident adds 8 to 15 on its first pass and rolls again for a
                            // second pass later in this turn.
                            ganonDamage = random.Next(8, 16);
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();

                            Console.WriteLine();

                            if (ganonTarget == 1)
                            {
                                Console.WriteLine("Ganon whirls his trident overhead, and throws it at Jesse!");
                            }
                            else
                            {
                                Console.WriteLine("Ganon whirls his trident overhead, and throws it at you!");
                            }

                            Thread.Sleep(3000);
                            Console.WriteLine();

                            if (ganonTarget == 1)
                            {
                                Console.Write("The trident strikes at Jesse, ");
                            }
                            else
                            {
                                Console.Write("The trident strikes at you, ");
                            }
                        }
                        else if ((ganonAtk == 5) && (ego.CurrentHitPoints > 0) && (jesseHP > 0))
                        {
                            // Needs both fighters standing. The 10 to 15 bonus is shared by two
                            // separate rolls. The first is resolved against the player, then
                            // ganonTarget is set to 1 so the second lands on the ally.
                            ganonDamage = random.Next(10, 16);
                            ganonTarget = 1;
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();

                            Console.WriteLine();

                            Console.WriteLine("Ganon takes a massive swing!");

                            Thread.Sleep(1500);
                            Console.WriteLine();

                            Console.Write("Ganon attacks you, ");
                        }
                        else
                        {
                            // A plain attack on the chosen target. It also covers a move roll of 5
                            // when either fighter is down.
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();

                            Console.WriteLine();
                            if (ganonTarget == 1)
                            {
                                Console.Write("Ganon attacks Jesse, ");
                            }
                            else
                            {
                                Console.Write("Ganon attacks you, ");
                            }
                        }
                        Thread.Sleep(1500);

                        // Once the boss has empowered, a 19 becomes a 20, which doubles its chance
                        // of a critical hit from 1 in 20 to 2 in 20.
                        attackRoll = random.Next(1, 21);
                        if ((ganonEmpowered == true) && (attackRoll == 19))
                        {
                            attackRoll = 20;
                        }

                        // A reflected beam is resolved against the boss itself. It rolls against
                        // the boss's own AC and subtracts the boss's die, Damage and beam bonus
                        // from the boss's own HP.
                        if (ganonAtk == -1)
                        {

                            if ((attackRoll >= badGuy.ArmorClass) && (attackRoll < 20))
                            {

                                actualDamage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage + ganonDamage;
                                if (actualDamage < 0) { actualDamage = 0; }
                                Console.Write("and hits for " + actualDamage.ToString() + " damage!");
                                badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }

                            if (attackRoll == 20)
                            {
                                actualDamage = (int)Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * badGuy.CritResist);
                                if (actualDamage < 0) { actualDamage = 0; }
                                Console.Write("and critically hits for " + actualDamage.ToString() + " damage!");
                                badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - actualDamage;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            else if (attackRoll < badGuy.ArmorClass)
                            {
                                Console.Write("but misses!");
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                        }
                        else
                        {
                            // The first swing of the double swing targets the player. Each outcome
                            // prints only the next lead-in and does not pause, so the player and
                            // the ally results appear as one sequence.
                            if (ganonAtk == 5)
                            {
                                if ((attackRoll >= ego.ArmorClass) && (attackRoll < 20))
                                {

                                    // On a hit, the player's DamageReduction is subtracted and the
                                    // result is floored at 0. For example, a die roll of 6, Damage
                                    // 5, bonus 12 and reduction 4 give 19.
                                    actualDamage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage + ganonDamage - ego.DamageReduction;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and hits for " + actualDamage.ToString() + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - actualDamage;
                                    Thread.Sleep(1500);
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Ganon attacks Jesse, ");
                                }

                                else if (attackRoll == 20)
                                {
                                    actualDamage = (int)Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist) - ego.DamageReduction;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and critically hits for " + actualDamage.ToString() + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - actualDamage;
                                    Thread.Sleep(1500);
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Ganon attacks Jesse, ");

                                }
                                else if (attackRoll < ego.ArmorClass)
                                {
                                    Console.Write("but misses!");
                                    Thread.Sleep(1500);
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Ganon attacks Jesse, ");
                                }

                                Thread.Sleep(1500);

                                // The second roll for the follow-up on Jesse. It falls through to
                                // the ganonTarget check below, which is now 1.
                                attackRoll = random.Next(1, 21);
                                if ((ganonEmpowered == true) && (attackRoll == 19))
                                {
                                    attackRoll = 20;
                                }
                            }

                            // A hit on the player subtracts the player's DamageReduction from the
                            // die roll, Damage and move bonus, and never goes below 0.
                            if (ganonTarget == 0)
                            {
                                if ((attackRoll >= ego.ArmorClass) && (attackRoll < 20))
                                {

                                    actualDamage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage + ganonDamage - ego.DamageReduction;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and hits for " + actualDamage.ToString() + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - actualDamage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }

                                else if (attackRoll == 20)
                                {
                                    actualDamage = (int)Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist) - ego.DamageReduction;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and critically hits for " + actualDamage.ToString() + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - actualDamage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();

                                }

                                else if (attackRoll < ego.ArmorClass)
                                {
                                    Console.Write("but misses!");
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                            }
                            else
                            {
                                // The ally uses its fixed AC of 4 and a flat reduction of 5 in
                                // place of stats. For example, a die roll of 7, Damage 6 and bonus
                                // 12 deal 20.
                                if ((attackRoll >= jesseAC) && (attackRoll < 20))
                                {

                                    actualDamage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage + ganonDamage - 5;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and hits for " + actualDamage.ToString() + " damage!");
                                    jesseHP -= actualDamage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();

                                }

                                else if (attackRoll == 20)
                                {
                                    // The ally's critical-hit resistance is a constant 0.85. For
                                    // example, a multiplier of 2 and a base of 14 give 23.8, which
                                    // rounds to 24 and becomes 19 after the flat 5.
                                    actualDamage = (int)Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * 0.85) - 5;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and critically hits for " + actualDamage.ToString() + " damage!");
                                    jesseHP -= actualDamage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();

                                }

                                else if (attackRoll < ego.ArmorClass)
                                {
                                    Console.Write("but misses!");
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                            }
                        }




                        // The trident's second pass rolls both its bonus and its attack again,
                        // against the target chosen earlier. Because this sits after the first
                        // resolution, the two passes can hit, miss or crit independently.
                        if (ganonAtk == 4)
                        {
                            ganonDamage = random.Next(8, 16);
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();

                            Console.WriteLine();

                            Console.WriteLine("The trident returns for another pass!");
                            Thread.Sleep(2000);
                            Console.WriteLine();
                            if (ganonTarget == 1)
                            {
                                Console.Write("The trident strikes at Jesse, ");
                            }
                            else
                            {
                                Console.Write("The trident strikes at you, ");
                            }

                            Thread.Sleep(1500);

                            attackRoll = random.Next(1, 21);
                            if ((ganonEmpowered == true) && (attackRoll == 19))
                            {
                                attackRoll = 20;
                            }

                            if (ganonTarget == 0)
                            {
                                if ((attackRoll >= ego.ArmorClass) && (attackRoll < 20))
                                {

                                    actualDamage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage + ganonDamage - ego.DamageReduction;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and hits for " + actualDamage.ToString() + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - actualDamage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }

                                else if (attackRoll == 20)
                                {
                                    actualDamage = (int)Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist) - ego.DamageReduction;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and critically hits for " + actualDamage.ToString() + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - actualDamage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();

                                }

                                else if (attackRoll < ego.ArmorClass)
                                {
                                    Console.Write("but misses!");
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                            }
                            else
                            {
                                if ((attackRoll >= jesseAC) && (attackRoll < 20))
                                {

                                    actualDamage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage + ganonDamage - 5;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and hits for " + actualDamage.ToString() + " damage!");
                                    jesseHP -= actualDamage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }

                                else if (attackRoll == 20)
                                {
                                    actualDamage = (int)Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * 0.85) - 5;
                                    if (actualDamage < 0) { actualDamage = 0; }
                                    Console.Write("and critically hits for " + actualDamage.ToString() + " damage!");
                                    jesseHP -= actualDamage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();

                                }

                                else if (attackRoll < ego.ArmorClass)
                                {
                                    Console.Write("but misses!");
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                            }

                        }
                    }
                    else if ((badGuyHealthPct <= 0.15) && (badGuyHealthPct > 0) && (badGuy.PotionCount > 0))
                    {
                        // At or below 15% health, the boss uses up its potions first, spending its
                        // turn on each one before it turns to the barrage.
                        badGuy.PotionCount--;
                        DrinkPotionForBadGuyInGanonBattle(badGuy, badGuy.PotionType);
                    }
                    else if ((badGuyHealthPct <= 0.15) && (badGuyHealthPct > 0))
                    {
                        Console.WriteLine("____________________________________________________");
                        // Rolls a strike value from 1 to 20 that decides how many barrage passes
                        // follow.
                        ganonAtk = random.Next(1, 21);


                        Console.WriteLine();

                        Console.WriteLine();

                        Console.Write("Ganon turns invisible and teleports around the room, firing balls of energy from all around you!");
                        Thread.Sleep(3000);
                        Console.WriteLine();
                        Console.WriteLine();

                        Console.Write("Ganon strikes!");

                        Thread.Sleep(1000);

                        Console.WriteLine();


                        Console.WriteLine();
                        // A strike value below both fighters' ACs misses completely, with no
                        // passes.
                        if ((ganonAtk < ego.ArmorClass) && (ganonAtk < jesseAC))
                        {
                            Console.WriteLine("But misses!");

                        }
                        else
                        {
                            // Each pass lowers the strike value by 1, so the loop ends once the
                            // value is below both ACs. For example, with a strike of 12, player AC
                            // 9 and ally AC 4, there are nine passes, from 12 down to 4. From 8
                            // down to 4, a pass that targets the player misses.
                            while ((ganonAtk >= ego.ArmorClass) || (ganonAtk >= jesseAC))
                            {
                                // The target is rerolled on every pass, with the same forcing onto
                                // a standing fighter as the main boss turn.
                                ganonTarget = random.Next(0, 2);

                                if (jesseHP <= 0) { ganonTarget = 0; }
                                if (ego.CurrentHitPoints <= 0) { ganonTarget = 1; }


                                if (ganonTarget == 1)
                                {
                                    if (ganonAtk >= jesseAC)
                                    {

                                        // The ally takes 5 to 15 minus its flat 5, so 0 to 10 per
                                        // hit.
                                        actualDamage = random.Next(5, 16) - 5;
                                        if (actualDamage < 0) { actualDamage = 0; }

                                        Console.Write("And hits Jesse for " + actualDamage.ToString() + " damage!");
                                        jesseHP -= actualDamage;
                                        ganonAtk--;
                                        Thread.Sleep(500);
                                        Console.WriteLine();



                                    }

                                    else
                                    {
                                        Console.Write("But misses!");
                                        ganonAtk--;
                                        Thread.Sleep(500);
                                        Console.WriteLine();
                                    }
                                }
                                else
                                {
                                    if (ganonAtk >= ego.ArmorClass)
                                    {

                                        // The player takes 5 to 15 minus DamageReduction, floored
                                        // at 0.
                                        actualDamage = random.Next(5, 16) - ego.DamageReduction;
                                        if (actualDamage < 0) { actualDamage = 0; }

                                        Console.Write("And hits you for " + actualDamage.ToString() + " damage!");
                                        ego.CurrentHitPoints = ego.CurrentHitPoints - actualDamage;
                                        ganonAtk--;
                                        Thread.Sleep(500);
                                        Console.WriteLine();



                                    }

                                    else
                                    {
                                        Console.Write("But misses!");
                                        ganonAtk--;
                                        Thread.Sleep(500);
                                        Console.WriteLine();
                                    }
                                }
                            }
                        }
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                }




                // Marking a fall with -32001 means the message prints only once. For example, if
                // the ally drops to -7, it is marked, and the next pass sees -32001, which fails
                // the greater-than -32000 test.
                if ((jesseHP <= 0) && (jesseHP > -32000))
                {
                    jesseHP = -32001;
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.Write("Jesse has fallen!");
                    Thread.Sleep(1500);
                    Console.WriteLine();

                }

                // Same marking for the player. The marked value is what the top of the loop, the
                // ally's turn, the boss's targeting and the end checks all compare against.
                if ((ego.CurrentHitPoints <= 0) && (ego.CurrentHitPoints > -32000))
                {
                    ego.CurrentHitPoints = -32001;
                    // Clearing the healing counter stops a pending tick from adding HP to the
                    // mark. Otherwise -32001 would become -31991 and the checks for exactly -32001
                    // would stop matching.
                    ego.HotActive = 0;
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.Write("You have fallen!");
                    Thread.Sleep(1500);
                    Console.WriteLine();

                }

                // The tick happens only on rounds that spent a turn, and not once both fighters
                // are marked. It runs before the win check, so a tick that finishes the boss ends
                // the fight in this same pass.
                if ((ego.DotActive > 0) && (command != "incomplete") && ((ego.CurrentHitPoints != -32001) || (!(jesseHP == -32001))))
                {
                    Console.WriteLine();
                    Console.WriteLine();
                    // Uses the same encoding as healing: 1 and 2 deal 5, 3 and 4 deal 10, and 5
                    // and 6 deal 20, with two ticks per tier. For example, 4 deals 10 and drops to
                    // 3, then 3 deals 10, is reset to 1 and drops to 0.
                    if (ego.DotActive < 3)
                    {

                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - 5;
                        Console.WriteLine("Your enemy reels in pain and takes 5 points of damage!");
                    }
                    else if (ego.DotActive < 5)
                    {

                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - 10;
                        Console.WriteLine("Your enemy reels in pain and takes 10 points of damage!");

                        if (ego.DotActive == 3)
                        {
                            ego.DotActive = 1;
                        }
                    }
                    else if (ego.DotActive < 7)
                    {

                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - 20;
                        Console.WriteLine("Your enemy reels in pain and takes 20 points of damage!");

                        if (ego.DotActive == 5)
                        {
                            ego.DotActive = 1;
                        }
                    }
                    ego.DotActive--;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                // A win ends the loop and clears the damage-over-time counter so that nothing is
                // left over for later fights.
                if (badGuy.CurrentHitPoints <= 0)
                {
                    battle = false;
                    ego.DotActive = 0;

                    // Undoes the stance here and clears the flag so the check after the loop does
                    // not remove the +1 a second time.
                    if (fightingDefensively == true)
                    {
                        fightingDefensively = false;
                        ego.ArmorClass = (ego.ArmorClass - 1);
                        badGuy.ArmorClass = (badGuy.ArmorClass - 1);
                    }

                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("Suddenly, your mace springs into the air and begins to speak.");
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine("Fi:");
                    Console.WriteLine();
                    Console.WriteLine("\"Beep bop boop bop bop bop!\"");
                    Console.WriteLine();
                    // A marked ally is restored to 150. Otherwise a marked player gets the revival
                    // message. In every case the player's HP is then set to the maximum, which
                    // also removes the player's mark.
                    if (jesseHP == -32001)
                    {
                        jesseHP = 150;
                        Console.WriteLine("a light envelops Jesse, and he is revived!");
                        Console.WriteLine();
                    }
                    else if (ego.CurrentHitPoints == -32001)
                    {
                        Console.WriteLine("a light envelops you, and you are revived!");
                        Console.WriteLine();
                    }

                    ego.CurrentHitPoints = ego.MaxHitPoints;

                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();

                    Console.WriteLine();
                    Console.WriteLine("The mace transforms into a golden gun, and floats in the air before Jesse.");
                    Console.WriteLine();
                    Console.WriteLine("Jesse takes aim, and fires!");
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();

                    Console.WriteLine();
                    Console.WriteLine("The bullet pierces through Ganon's head and lodges in the far wall. He screams and collapses forward onto his knees.");
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();

                    Console.WriteLine();
                    Console.WriteLine("A purple mist rises from Ganon and disperses, leaving Heisenberg remaining.");
                    Console.WriteLine();
                    Console.WriteLine("He looks up.");
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine("Heisenberg:");
                    Console.WriteLine();
                    Console.Write("\"Million dollar shot, Jesse.\"");
                    Thread.Sleep(1500);
                    Console.WriteLine();
                    Thread.Sleep(100);
                    Console.WriteLine();
                    Thread.Sleep(100);
                    Console.WriteLine();
                    Thread.Sleep(100);
                    Console.WriteLine("You won!");
                    Thread.Sleep(2000);
                }

                // Loss requires both marks. This check follows the win check, and a win restores
                // the player's HP, so a round that wins cannot also lose.
                if ((ego.CurrentHitPoints == -32001) && (jesseHP == -32001))
                {
                    battle = false;
                    ego.DotActive = 0;

                    // Same stance cleanup as on a win, so the check after the loop does not run
                    // again.
                    if (fightingDefensively == true)
                    {
                        fightingDefensively = false;
                        ego.ArmorClass = (ego.ArmorClass - 1);
                        badGuy.ArmorClass = (badGuy.ArmorClass - 1);
                    }

                    Console.Clear();

                    Console.WriteLine("...Shoot. You lost.");
                    Thread.Sleep(1000);
                    Console.WriteLine();
                    Console.WriteLine("Press ENTER to continue");
                    Console.ReadLine();
                }
            }

            // A fight that ended in the round the player defended, or by a flee while fighting
            // defensively, gives that AC back here.
            if (defended == true)
            {
                ego.ArmorClass = ego.ArmorClass - 5;
            }
            if (fightingDefensively == true)
            {
                ego.ArmorClass = (ego.ArmorClass - 1);
                badGuy.ArmorClass = (badGuy.ArmorClass - 1);
            }
        }
    }
}
