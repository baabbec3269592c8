/*
 * Runs a turn-based fight between the player's Stats and one BadGuyStats until one side reaches
 * zero hit points or the player flees. Each pass of the loop applies any heal-over-time, shows
 * status, reads a command and resolves it. Only a command that spent the turn lets the enemy act
 * and damage-over-time tick; win and loss are checked every pass. The action string doubles as
 * turn state: "Complete" means the turn was spent, "incomplete" means the enemy gets no move.
 * Defend and the defensive stance change armor class on the shared ego and badGuy objects, so
 * every way out of the fight must undo them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace TELVOVIO
{
    internal partial class Program
    {
        /// <summary>
        /// Changes ego and badGuy in place: hit points, armor class, HotActive, DotActive, Flurry,
        /// and on fleeing Location and JustFled. potionBelt loses every potion used or thrown. dice
        /// supplies the twenty-sided and damage rolls for everything except the pogo-stick flurry.
        /// </summary>
        private static void RunCombat(Stats ego, BadGuyStats badGuy, List<Potion> potionBelt, List<Armor> equippableArmor, List<Weapon> equippableWeapon, List<Shield> equippableShield, ref Dice dice)
        {
            // Used only by the flurry loop. Every other roll goes through dice.
            Random random = new Random();
            // Cleared by fleeing, by the enemy dropping to zero or below, or by the player doing
            // so. Each clear ends the while loop after the current pass.
            bool fighting = true;
            // Tracks the stance that gives both sides +1 armor class. It lives only in this
            // method, so the +1 must be taken back before returning, or ego and badGuy keep it.
            bool fightingDefensively = false;
            // Set by Defend. The +5 armor class it stands for stays through the enemy's reply and
            // is taken off at the top of the next pass.
            bool defended = false;
            string action;
            bool inventoryOpen;
            // Shared by the player's attack, the flurry, the flee attack and the enemy attacks.
            // Each of them rerolls it before reading it.
            int toHitRoll = 1;
            int damage = 0;
            // The enemy's current/max hit point ratio. It decides between attacking and drinking a
            // potion on the enemy turn.
            double percentHP = 1;
            // Culture-fixed title casing for inventory commands. "use light soothing potion"
            // becomes "Use Light Soothing Potion", so typed names can be compared with title-cased
            // item names whatever the input casing.
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;

            while (fighting)
            {
                Console.WriteLine();
                Console.WriteLine();

                // Heal-over-time set by DrinkPotionInRunCombat: 2, 4 or 6 for light, normal or
                // greater soothing potions. Each band heals twice. For example, 6 heals 25 and
                // drops to 5; next pass 5 heals 25, is reset to 1, and the decrement ends it at 0.
                // This runs at the top of every pass, including passes after input that didn't
                // spend a turn.
                if (ego.HotActive > 0)
                {
                    if (ego.HotActive < 3)
                    {
                        // Caps at max. With max 50 and current 45, 45 is not below 40, so HP is
                        // set to 50 instead of reaching 55.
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

                        // A value of 3 is the second tick of a 4. Resetting it to 1 lets the
                        // decrement below reach 0, instead of leaving 2 and a further tick in the
                        // 10 HP band.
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

                        // Same step for the greater potion: 5 is its second tick, and 1 followed
                        // by the decrement ends the effect.
                        if (ego.HotActive == 5)
                        {
                            ego.HotActive = 1;
                        }
                    }

                    // Counts down one tick per pass. Values 2, 4 and 6 each give exactly two ticks
                    // because of the resets above.
                    --ego.HotActive;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                Console.Clear();

                // Removes the Defend bonus from the previous pass. Doing it after the enemy's
                // reply is what makes Defend protect against that reply.
                if (defended == true)
                {
                    ego.ArmorClass = ego.ArmorClass - 5;
                    defended = false;
                }
                // Turns the enemy's hit points into a word. The player sees exact numbers only for
                // their own HP.
                string enemyStatus = GetHealthStatusInRunCombat(badGuy.MaxHitPoints, badGuy.CurrentHitPoints);

                //display enemy and PC status
                Console.WriteLine("Your Hit Points: " + ego.CurrentHitPoints.ToString() + " / " + ego.MaxHitPoints.ToString());
                Console.WriteLine(badGuy.Name + "'s Status: " + enemyStatus);

                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine();

                Console.WriteLine("What will you do?");
                Console.WriteLine("-------------------");
                Console.WriteLine("Inventory");
                Console.WriteLine("Attack");
                Console.WriteLine("Defend");
                // Only the stance the player can switch to is offered. The stance handlers below
                // also check fightingDefensively, so typing the current stance gets no response.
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
                // Lowercased so the command comparisons below match regardless of typed casing.
                action = Console.ReadLine();
                action = action.ToLower();

                //INVENTORY operations ------------------------------------------------------------------------------------------
                if (action == "inventory")
                {
                    // This loop ends only on Return, which leaves action "incomplete", or on using
                    // a potion, which leaves it "Complete". Equipping, inspecting and failed
                    // commands all loop back for more input without spending the turn.
                    inventoryOpen = true;
                    while (inventoryOpen == true)
                    {
                        Console.WriteLine();
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();
                        Console.WriteLine("Equipment:");
                        Console.WriteLine("Weapon: " + ego.EquippedWeapon.Name);
                        Console.WriteLine("Armor: " + ego.EquippedArmor.Name);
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
                            if (weapon.Name == "Unarmed")
                            {

                            }
                            else
                            {
                                Console.WriteLine(weapon.Name);
                            }
                        }
                        foreach (Shield shield in equippableShield)
                        {
                            if (shield.Name == "Forearm")
                            {

                            }
                            else
                            {
                                Console.WriteLine(shield.Name);
                            }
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
                        action = Console.ReadLine();
                        action = action.ToLower();
                        // Lowercasing before ToTitleCase makes casing uniform. Otherwise
                        // ToTitleCase leaves all-caps words unchanged, and "USE POTION" would
                        // never match.
                        action = textInfo.ToTitleCase(action);

                        //Returning from inventory
                        if (action == "Return")
                        {
                            // "incomplete" returns to the main menu without an enemy turn, so
                            // browsing the inventory is free.
                            action = "incomplete";
                            inventoryOpen = false;
                            break;
                        }

                        //use
                        if (action.StartsWith("Use "))
                        {
                            // StartsWith guarantees IndexOf returns 0, so this drops the first
                            // four characters. "Use Soothing Potion" leaves "Soothing Potion".
                            string itemName = action.Remove(action.IndexOf("Use "), 4);

                            // Armor, weapons and shields are compared by their stored names, not
                            // title-cased ones. A match needs the stored name to equal the
                            // title-cased input exactly. Each break leaves only its own foreach,
                            // so the later lists are still scanned.
                            foreach (var armor in equippableArmor)
                            {
                                string armorName = armor.Name;
                                if (itemName == armorName)
                                {
                                    action = "incomplete";

                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine("Nothing happens.");
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }
                            }
                            foreach (var weapon in equippableWeapon)
                            {
                                string weaponName = weapon.Name;
                                if (itemName == weaponName)
                                {
                                    action = "incomplete";

                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine("Nothing happens.");
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }
                            }
                            foreach (var shield in equippableShield)
                            {
                                string shieldName = shield.Name;
                                if (itemName == shieldName)
                                {
                                    action = "incomplete";

                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine("Nothing happens.");
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }
                            }
                            // Potion names are title-cased before comparing. A stored name with a
                            // lowercase word such as "of" still matches typed input, whose every
                            // word is capitalised.
                            foreach (var potion in potionBelt)
                            {
                                string potionName = textInfo.ToTitleCase(potion.Name);
                                if (itemName == potionName)
                                {
                                    // A used potion spends the turn and closes the inventory, so
                                    // the enemy acts right after.
                                    action = "Complete";
                                    inventoryOpen = false;
                                    // Removing from potionBelt while enumerating it is why the
                                    // break below must stay. Another step of this foreach after
                                    // Remove would throw InvalidOperationException.
                                    potionBelt.Remove(potion);

                                    // Positive potency marks a drinkable healing potion. Zero or
                                    // less marks something thrown at the enemy.
                                    if (potion.Potency > 0)
                                    {
                                        DrinkPotionInRunCombat(ego, potion);
                                    }
                                    else
                                    {
                                        // Corrosive vials don't hurt the enemy now. They set
                                        // DotActive, which ticks at the end of each spent turn,
                                        // starting with this one. For example, 6 deals 20 this
                                        // turn, and with the same reset scheme as the heal, 20
                                        // again next spent turn.
                                        if (potion.Name == "Light Vial of Corrosive" || potion.Name == "Vial of Corrosive" || potion.Name == "Greater Vial of Corrosive")
                                        {
                                            if (potion.Name == "Light Vial of Corrosive")
                                            {
                                                ego.DotActive = 2;
                                            }
                                            if (potion.Name == "Vial of Corrosive")
                                            {
                                                ego.DotActive = 4;
                                            }
                                            if (potion.Name == "Greater Vial of Corrosive")
                                            {
                                                ego.DotActive = 6;
                                            }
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
                                            // All other throwables go to ThrowPotionAtBadGuy with
                                            // the enemy and the potion. The potion has already
                                            // been removed from the belt.
                                            ThrowPotionAtBadGuy(badGuy, potion);
                                        }
                                    }
                                    break;
                                }
                            }
                            // Neither sentinel was set, so no list held the name. Resetting to
                            // "incomplete" here keeps the failed "Use ..." string from reaching
                            // the later checks.
                            if (action != "Complete" && action != "incomplete")
                            {
                                action = "incomplete";

                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("Let's get one thing straight, OK? You don't have that, it's not usable here, or you just plain typed something that didn't make sense.");
                                Console.WriteLine("Whichever the case -- stop trying to use it. You're looking silly in front of the bad guy.");
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                        }

                        // A bare "Use" never reaches the "Use " branch because the trailing space
                        // is missing.
                        if (action == "Use")
                        {
                            action = "incomplete";

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("Use? Use WHAT?!");
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        //equipping generically
                        if (action == "Equip")
                        {
                            // A bare "Equip" gets a joke error and then a real hint. Nothing is
                            // changed and no turn is spent.
                            action = "incomplete";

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

                        //equipping specifically
                        if (action.StartsWith("Equip "))
                        {
                            // Strips the six characters of "Equip ". Only armor, weapons and
                            // shields are searched, so naming a potion falls through to the
                            // message below.
                            string itemName = action.Remove(action.IndexOf("Equip "), 6);

                            foreach (var armor in equippableArmor)
                            {
                                string armorName = armor.Name;
                                if (itemName == armorName)
                                {
                                    action = "incomplete";
                                    // Changing gear sets action "incomplete", so it never costs a
                                    // turn in combat. The actual equipping is left to GetDressed,
                                    // GetEquipped and GetStrapped.
                                    GetDressed(ego, armor, equippableArmor);
                                    break;
                                }
                            }
                            foreach (var weapon in equippableWeapon)
                            {
                                string weaponName = weapon.Name;
                                if (itemName == weaponName)
                                {
                                    action = "incomplete";
                                    GetEquipped(ego, weapon, equippableWeapon, equippableArmor, equippableShield);
                                    break;
                                }
                            }
                            foreach (var shield in equippableShield)
                            {
                                string shieldName = shield.Name;
                                if (itemName == shieldName)
                                {
                                    action = "incomplete";
                                    GetStrapped(ego, shield, equippableShield);
                                    break;
                                }
                            }
                            // On a miss action keeps its "Equip ..." text. The next pass of the
                            // inventory loop overwrites it with new input before anything else
                            // reads it.
                            if (action != "Complete" && action != "incomplete")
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

                        //inspect items
                        if (action == "Inspect")
                        {
                            // A bare "Inspect" only prints a joke line and spends nothing.
                            action = "incomplete";

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("-or gadget DOO DOO DOO DOO DOO DOOOO DOOOOOOO!");
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();

                        }
                        if (action.StartsWith("Inspect "))
                        {

                            // Strips the eight characters of "Inspect ". Inspecting any kind of
                            // item prints its description and sets "incomplete", so it is free.
                            string itemName = action.Remove(action.IndexOf("Inspect "), 8);

                            foreach (var armor in equippableArmor)
                            {
                                string armorName = armor.Name;
                                if (itemName == armorName)
                                {
                                    action = "incomplete";

                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine(armor.Description);
                                    Console.WriteLine();
                                    Console.WriteLine(armor.Name);
                                    Console.WriteLine("Dmg Reduction: {0}  Crit Resist: {1}", armor.DamageReduction, armor.CritResist);
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }
                            }
                            foreach (var weapon in equippableWeapon)
                            {
                                string weaponName = weapon.Name;
                                if (itemName == weaponName)
                                {
                                    action = "incomplete";

                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine(weapon.Description);
                                    Console.WriteLine();
                                    Console.WriteLine(weapon.Name);
                                    // For weapons the bonus shown is Damage, which is what a hit
                                    // adds on top of the damage die, and CritMultiplier, which
                                    // scales a critical.
                                    Console.WriteLine("Damage Bonus: {0}  Crit Multiplier: {1}", weapon.Damage, weapon.CritMultiplier);
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.WriteLine();
                                    Console.ReadLine();
                                    break;
                                }
                            }
                            foreach (var shield in equippableShield)
                            {
                                string shieldName = shield.Name;
                                if (itemName == shieldName)
                                {
                                    action = "incomplete";

                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine(shield.Description);
                                    Console.WriteLine();
                                    Console.WriteLine(shield.Name);
                                    Console.WriteLine("AC: {0}  Crit Resist: {1}", shield.ArmorClass, shield.CritResist);
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }
                            }
                            foreach (var potion in potionBelt)
                            {
                                string potionName = textInfo.ToTitleCase(potion.Name);
                                if (itemName == potionName)
                                {
                                    action = "incomplete";

                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine(potion.Description);
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }
                            }
                            // "Complete" here does not spend a turn. inventoryOpen is still true,
                            // so the loop asks again and the next input replaces action.
                            if (action != "Complete" && action != "incomplete")
                            {
                                action = "Complete";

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
                //INVENTORY operations done

                //Defensive Action for fighting defensively
                if (action == "fight defensively" && fightingDefensively == false)
                {
                    action = "incomplete";
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You begin fighting defensively. Both you and your opponent gain 1 AC.");
                    ego.ArmorClass = ego.ArmorClass + 1;
                    badGuy.ArmorClass = badGuy.ArmorClass + 1;
                    fightingDefensively = true;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                //Defensive Action for fighting normally
                if (action == "fight normally" && fightingDefensively == true)
                {
                    action = "incomplete";
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You begin fighting normally. Both your and your opponent's ACs return to normal.");
                    ego.ArmorClass = ego.ArmorClass - 1;
                    badGuy.ArmorClass = badGuy.ArmorClass - 1;
                    fightingDefensively = false;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                //Defensive action
                if (action == "defend")
                {
                    action = "Complete";
                    defended = true;
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You take a defensive stance. You gain 5 AC.");
                    ego.ArmorClass = ego.ArmorClass + 5;

                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                //offensive action
                if (action == "attack" || action == "fight" || action == "kill")
                {
                    action = "Complete";
                    // The d20 roll for the player's attack. The checks below treat 20 as a
                    // critical and anything lower as a normal hit or miss.
                    toHitRoll = dice.TwentySidedDie.Next(1, 21);

                    Console.WriteLine();
                    Console.WriteLine();

                    // Only flavour text. A weapon class outside these four prints no opening
                    // phrase, and the result line still follows.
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

                    // The enemy's armor class minus the player's to-hit bonus sets the needed
                    // roll. With AC 15 and ToHitMod 3, rolls 12 to 19 hit, and 20 goes to the
                    // critical branch instead.
                    if (toHitRoll >= (badGuy.ArmorClass - ego.ToHitMod) && toHitRoll < 20)
                    {
                        // The dagger sets DotActive to 2 on any hit, replacing any count already
                        // running. The end-of-turn tick then deals 5 this turn and 5 on the next
                        // spent turn.
                        if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                        {
                            ego.DotActive = 2;
                        }

                        // Adding 5 to Flurry starts the flurry loop below after this attack
                        // resolves.
                        if (ego.EquippedWeapon.Name == "Pogo Stick")
                        {
                            ego.Flurry = ego.Flurry + 5;
                        }
                        // A normal hit is a damage-die roll plus the flat bonus. The enemy's armor
                        // does not reduce it.
                        damage = (dice.DamageDice.Next(1, ego.DamageDie + 1)) + ego.Damage;
                        Console.Write("and hit for " + damage.ToString() + " damage!");
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;

                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }

                    // This is a separate if, and the else-if below hangs off it. For any roll
                    // exactly one of hit, critical or miss runs: below 20 it hits or misses
                    // against the threshold, and 20 always crits regardless of armor class.
                    if (toHitRoll >= 20)
                    {
                        if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                        {
                            ego.DotActive = 2;
                        }

                        if (ego.EquippedWeapon.Name == "Pogo Stick")
                        {
                            ego.Flurry = ego.Flurry + 5;
                        }
                        // A critical multiplies die plus bonus by CritMultiplier and then by the
                        // enemy's CritResist, rounded. A multiplier of 2, a roll of 5, a bonus of
                        // 3 and resist 0.75 give 2 × 8 × 0.75 = 12.
                        damage = (int)Math.Round((ego.CritMultiplier * (dice.DamageDice.Next(1, ego.DamageDie + 1) + ego.Damage)) * (badGuy.CritResist));
                        Console.Write("and critically hit for " + damage.ToString() + " damage!");
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;

                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }

                    else if (toHitRoll < (badGuy.ArmorClass - ego.ToHitMod))
                    {
                        Console.Write("but miss!");

                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }

                    // Here only Pogo Stick hits raise Flurry. The loop repeats until a flurry
                    // attack misses, which sets Flurry to 0.
                    while (ego.Flurry > 0)
                    {
                        // Flurry rolls use the local random rather than dice, so they are separate
                        // from the dice sequences.
                        toHitRoll = random.Next(1, 21);

                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Your pogo stick executes a FLURRY of attacks on " + badGuy.Name + ", ");
                        Thread.Sleep(1500);

                        // Flurry is added to the needed roll, so each flurry hit makes the next
                        // one 5 harder. With AC 12, ToHitMod 2 and Flurry 5, the first needs 15,
                        // the next needs 20, and from then on only a natural 20 continues it.
                        if (toHitRoll >= (badGuy.ArmorClass + ego.Flurry - ego.ToHitMod) && toHitRoll < 20)
                        {
                            ego.Flurry = ego.Flurry + 5;

                            damage = (random.Next(1, ego.DamageDie + 1)) + ego.Damage;
                            Console.Write("and hits for " + damage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        else if (toHitRoll == 20)
                        {
                            // A natural 20 always crits and keeps the flurry going, even when the
                            // threshold is above 20.
                            ego.Flurry = ego.Flurry + 5;

                            damage = (int)Math.Round((ego.CritMultiplier * (random.Next(1, ego.DamageDie + 1) + ego.Damage)) * (badGuy.CritResist));
                            Console.Write("and critically hits for " + damage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        else if (toHitRoll < (badGuy.ArmorClass + ego.Flurry - ego.ToHitMod))
                        {
                            ego.Flurry = 0;

                            Console.Write("but misses!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                    }
                }

                // Fleeing ends the loop and sends the player to FleeLocation. It clears DotActive,
                // and setting "incomplete" skips the normal enemy turn and damage-over-time.
                if (action == "flee")
                {
                    ego.DotActive = 0;
                    action = "incomplete";
                    fighting = false;
                    ego.JustFled = true;
                    ego.Location = ego.FleeLocation;
                    // The parting attack rolls against the player's armor class. Unlike the normal
                    // enemy turn, it does not subtract the player's DamageReduction and has no
                    // zero clamp.
                    toHitRoll = dice.TwentySidedDie.Next(1, 21);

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

                    if (toHitRoll >= ego.ArmorClass && toHitRoll < 20)
                    {
                        damage = (dice.DamageDice.Next(1, badGuy.DamageDie + 1)) + badGuy.Damage;
                        Console.Write("and hits for " + damage.ToString() + " damage!");
                        ego.CurrentHitPoints = ego.CurrentHitPoints - damage;

                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();

                    }
                    // Same if/else-if pairing as the player's attack: below 20 it hits or misses
                    // against armor class, and 20 is always a critical.
                    if (toHitRoll == 20)
                    {
                        damage = (int)Math.Round((badGuy.CritMultiplier * (dice.DamageDice.Next(1, badGuy.DamageDie + 1) + badGuy.Damage)) * ego.CritResist);
                        Console.Write("and critically hits for " + damage.ToString() + " damage!");
                        ego.CurrentHitPoints = ego.CurrentHitPoints - damage;

                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }

                    else if (toHitRoll < ego.ArmorClass)
                    {
                        Console.Write("but misses!");
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                }

                if (action != "Complete" && action != "incomplete")
                {
                    // Any other text costs nothing. This is also where unmatched main-menu words
                    // land.
                    action = "incomplete";

                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("That didn't do anything useful.");
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                // The enemy acts only after a spent turn, and only if the player's action left it
                // above zero hit points.
                if (action == "Complete" && badGuy.CurrentHitPoints > 0)
                {

                    // The cast to double avoids integer division. 10 of 40 gives 0.25, not 0.
                    percentHP = (double)badGuy.CurrentHitPoints / badGuy.MaxHitPoints;
                    //Warrior's attack
                    if (percentHP > 0.25)
                    {

                        toHitRoll = dice.TwentySidedDie.Next(1, 21);

                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();
                        Console.WriteLine();

                        Console.Write(badGuy.Name + " attacks you, ");
                        Thread.Sleep(1500);

                        // The enemy hits when the roll reaches the player's armor class, so the
                        // Defend and stance bonuses raise the roll it needs.
                        if (toHitRoll >= ego.ArmorClass && toHitRoll < 20)
                        {
                            // The player's DamageReduction comes off every enemy hit, and the
                            // result is floored at zero so armor never heals. A roll of 3 plus 2
                            // against reduction 6 deals 0.
                            damage = (dice.DamageDice.Next(1, badGuy.DamageDie + 1)) + badGuy.Damage - ego.DamageReduction;
                            if (damage < 0)
                            {
                                damage = 0;
                            }
                            Console.Write("and hits for " + damage.ToString() + " damage!");
                            ego.CurrentHitPoints = ego.CurrentHitPoints - damage;

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        if (toHitRoll == 20)
                        {
                            // The reduction is taken after the critical is rounded. A multiplier
                            // of 2, a sum of 8 and resist 1.0 give 16, and with reduction 6 the
                            // hit deals 10.
                            damage = (int)Math.Round((badGuy.CritMultiplier * (dice.DamageDice.Next(1, badGuy.DamageDie + 1) + badGuy.Damage)) * ego.CritResist) - ego.DamageReduction;
                            if (damage < 0)
                            {
                                damage = 0;
                            }
                            Console.Write("and critically hits for " + damage.ToString() + " damage!");
                            ego.CurrentHitPoints = ego.CurrentHitPoints - damage;

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        else if (toHitRoll < ego.ArmorClass)
                        {
                            Console.Write("but misses!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                    }

                    //After hitting 25 percent or less
                    if (percentHP <= 0.25 && percentHP > 0 && badGuy.PotionCount > 0)
                    {
                        badGuy.PotionCount--;
                        DrinkPotionForBadGuy(badGuy, badGuy.PotionType);
                    }

                    //attack if less than 25% but no potions
                    else if (percentHP <= 0.25 && percentHP > 0)
                    {
                        toHitRoll = dice.TwentySidedDie.Next(1, 21);

                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();
                        Console.WriteLine();

                        Console.Write(badGuy.Name + " attacks you, ");
                        Thread.Sleep(1500);

                        if (toHitRoll >= ego.ArmorClass && toHitRoll < 20)
                        {
                            damage = (dice.DamageDice.Next(1, badGuy.DamageDie + 1)) + badGuy.Damage - ego.DamageReduction;
                            if (damage < 0)
                            {
                                damage = 0;
                            }
                            Console.Write("and hits for " + damage.ToString() + " damage!");
                            ego.CurrentHitPoints = ego.CurrentHitPoints - damage;

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        if (toHitRoll == 20)
                        {
                            damage = (int)Math.Round((badGuy.CritMultiplier * (dice.DamageDice.Next(1, badGuy.DamageDie + 1) + badGuy.Damage)) * ego.CritResist) - ego.DamageReduction;
                            if (damage < 0)
                            {
                                damage = 0;
                            }
                            Console.Write("and critically hits for " + damage.ToString() + " damage!");
                            ego.CurrentHitPoints = ego.CurrentHitPoints - damage;

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        else if (toHitRoll < ego.ArmorClass)
                        {
                            Console.Write("but misses!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                    }
                }

                //This is where the dot neckros apply, like vials of corrosive oil

                if (ego.DotActive > 0 && action != "incomplete")
                {
                    Console.WriteLine();
                    Console.WriteLine();
                    // Bands 1-2, 3-4 and 5-6 deal 5, 10 and 20. As with the heal, resetting 3 and
                    // 5 to 1 gives each starting value of 2, 4 or 6 exactly two ticks.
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

                    --ego.DotActive;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                // Checked after damage-over-time, so a tick can finish the enemy after its attack.
                // Taking the stance off here keeps ego and badGuy from keeping the +1.
                if (badGuy.CurrentHitPoints <= 0)
                {
                    ego.DotActive = 0;
                    fighting = false;
                    if (fightingDefensively == true)
                    {
                        fightingDefensively = false;
                        ego.ArmorClass = ego.ArmorClass - 1;
                        badGuy.ArmorClass = badGuy.ArmorClass - 1;
                    }
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You won!");
                    Thread.Sleep(2000);
                }

                // Checked even after a win. If the enemy's attack dropped the player and a tick
                // then dropped the enemy, both messages print. After a flee attack the loss check
                // still runs here.
                if (ego.CurrentHitPoints <= 0)
                {
                    ego.DotActive = 0;
                    fighting = false;
                    if (fightingDefensively == true)
                    {
                        fightingDefensively = false;
                        ego.ArmorClass = ego.ArmorClass - 1;
                        badGuy.ArmorClass = badGuy.ArmorClass - 1;
                    }
                    Console.Clear();
                    Console.WriteLine("...Shoot. You lost.");
                    Thread.Sleep(1000);
                    Console.WriteLine();
                    Console.WriteLine("Press ENTER to continue");
                    Console.ReadLine();
                }
            }

            // Covers a Defend on the final pass. The loop exits before the top-of-pass step could
            // remove the +5.
            if (defended == true)
            {
                ego.ArmorClass = ego.ArmorClass - 5;
            }
            // Only reached with fightingDefensively still set when the player fled. Win and loss
            // already undid the stance above.
            if (fightingDefensively == true)
            {
                ego.ArmorClass = ego.ArmorClass - 1;
                badGuy.ArmorClass = badGuy.ArmorClass - 1;
            }
        }

        //This function defines what the hit point status of PC and enemies is, since they're displayed as words, not hit point numbers.
        internal static string GetHealthStatusInRunCombat(int max, int current)
        {
            // With max 40: 40 gives 1.0 "Uninjured", 30 gives 0.75 "Healthy", 7 gives 0.175
            // "Critical". Zero or negative current falls under 0.05 as "Practically dead". Max 0
            // gives NaN when current is 0 ("Uninjured" stays) and infinity when current is
            // positive ("Healthy").
            double percentage = (double)current / max;
            string stateOfHealth = "Uninjured";

            if (percentage == 1)
            {
                stateOfHealth = "Uninjured";
            }
            // The "!= 1" test also sends ratios above 1, from HP over max, to "Healthy" rather
            // than "Uninjured".
            if (percentage >= 0.75 && percentage != 1)
            {
                stateOfHealth = "Healthy";
            }
            if (percentage >= 0.50 && percentage < 0.75)
            {
                stateOfHealth = "Injured";
            }
            if (percentage >= 0.20 && percentage < 0.50)
            {
                stateOfHealth = "Bloodied";
            }
            if (percentage >= 0.05 && percentage < 0.20)
            {
                stateOfHealth = "Critical";
            }
            // This catches negative ratios too, so the enemy's status still reads as a word after
            // overkill damage.
            if (percentage < 0.05)
            {
                stateOfHealth = "Practically dead";
            }
            return stateOfHealth;
        }

        /// <summary>
        /// Called with potions of positive potency. It heals by Potency at once and, for the three
        /// soothing potions only, also starts the heal-over-time that the combat loop ticks at the
        /// top of each of the next two passes.
        /// </summary>
        internal static void DrinkPotionInRunCombat(Stats ego, Potion potion)
        {
            Console.Clear();

            if (potion.Name == "Light Soothing Potion")
            {
                // These values 2, 4 and 6 are what the HotActive bands in RunCombat expect. Any
                // other potion name leaves HotActive untouched and gives only the immediate heal.
                ego.HotActive = 2;
            }
            else if (potion.Name == "Soothing Potion")
            {
                ego.HotActive = 4;
            }
            else if (potion.Name == "Greater Soothing Potion")
            {
                ego.HotActive = 6;
            }

            //Chugs the potion
            if (ego.CurrentHitPoints < (ego.MaxHitPoints - potion.Potency))
            {
                // Heals by Potency unless that would pass max, in which case HP is set to max. At
                // 35 of 50 with potency 20, 35 is not below 30, so HP becomes 50.
                ego.CurrentHitPoints = ego.CurrentHitPoints + potion.Potency;
                Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency.ToString() + " HP!");
            }
            else
            {
                ego.CurrentHitPoints = ego.MaxHitPoints;

                Console.WriteLine("You drink the " + potion.Name + ". Your HP are maxed out!");
            }

            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }
    }
}
