/*
 * Runs one turn-based console battle between the player's stats in ego and an opponent in badGuy,
 * looping until the player wins, loses or taps out, with mode setting how many opponents come one
 * after another. Each pass applies any heal-over-time, takes back the previous round's Defend
 * bonus, shows the status and reads a menu command, then lets damage-over-time tick and the
 * opponent reply before the end checks. The string in action carries the result of the player's
 * step: Complete means a turn was used, so damage-over-time ticks and the opponent answers, while
 * incomplete means the pass cost nothing. Armor class bonuses from Defend and the defensive stance
 * are written onto ego and badGuy, which outlive this method, so each way out of the loop takes
 * them back. Heisenberg has his own move table, and every other opponent shares one attack routine
 * with special moves chosen by name at low health.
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
        /// Nothing is returned; the outcome reaches the caller through the objects passed in. ego
        /// and badGuy are changed in place (hit points, armor class, DotActive, Flurry, JustFled,
        /// PotionCount), potionBelt loses each potion that is drunk or thrown, and the three
        /// equippable lists are shown in the inventory and handed to the equip helpers.
        /// </summary>
        internal static void RunBattle(Stats ego, BadGuyStats badGuy, List<Potion> potionBelt, int mode, List<Armor> equippableArmor, List<Weapon> equippableWeapon, List<Shield> equippableShield)
        {
            // One generator serves every roll in this battle. Next(1, 21) yields 1 to 20 because
            // the upper bound is exclusive, so it acts as a twenty-sided die.
            Random random = new Random();
            bool battling = true;
            // True while the defensive stance is on. It decides which toggle the menu offers and
            // whether the +1 AC on both sides still has to be taken back when the battle ends.
            bool fightingDefensively = false;
            // Set only for the round after Defend, so the next pass knows to remove the +5 AC.
            bool defending = false;
            // Holds the typed command and later the outcome of the step. Later blocks test it in
            // order, so an earlier block can rewrite it to hand off to a later one, as the stance
            // toggles do by turning it into fight.
            string action;
            bool browsingInventory;
            // roll, damage and healthRatio are scratch values; each is assigned before it is read,
            // so their starting values never matter.
            int roll = 1;
            int damage = 0;
            double healthRatio = 1;
            // mode is the number of opponents fought in sequence. 1 means a single fight.
            int opponentsLeft = mode;
            // Read only by Heisenberg's first move, so he takes his pants off at most once per
            // battle; after that a move roll of 1 falls through to the pizza attack.
            bool pantsOff = false;
            int heisenbergMove = 1;
            // Extra damage from Heisenberg's special moves. Every move that leads to an attack
            // assigns it first, so the starting 1 is never used.
            int bonusDamage = 1;
            // The opponent's pogo-stick flurry bar. Unlike the player's Flurry it is a local, so
            // it starts at 0 in each battle; each flurry hit adds 5 and a flurry miss sets it back
            // to 0.
            int enemyFlurry = 0;
            // useUserOverride is false, so the user's own regional settings cannot change how
            // ToTitleCase treats the typed input and the potion names.
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
            Console.Clear();
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine(badGuy.BattleIntro);
            // Leaves the intro on screen for five seconds before the first round.
            Thread.Sleep(5000);
            // One pass is one round. Passes where action ends as incomplete, such as leaving the
            // inventory or a bad command, cost no turn: the opponent does not reply and
            // damage-over-time does not tick. Heal-over-time, checked at the top, still ticks on
            // those passes.
            while (battling)
            {
                Console.WriteLine();
                Console.WriteLine();                
                // HotActive holds both strength and ticks left: 1-2 heal 10, 3-4 heal 15 and 5-6
                // heal 25 per pass. Starting at 2, 4 or 6 gives two ticks; for example 6 heals 25
                // and drops to 5, then heals 25 again, and the reset to 1 plus the decrement below
                // bring it to 0.
                if (ego.HotActive > 0)
                {
                    if (ego.HotActive < 3)
                    {
                        // Heals the full amount only when that cannot pass the maximum, else sets
                        // HP to the maximum. With max 100 and current 85, 85 < 90 so HP becomes
                        // 95; at 92 it becomes 100.
                        if (ego.CurrentHitPoints < ego.MaxHitPoints - 10)
                        {
                            ego.CurrentHitPoints += 10;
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
                        if (ego.CurrentHitPoints < ego.MaxHitPoints - 15)
                        {
                            ego.CurrentHitPoints += 15;
                            Console.WriteLine("You feel the soothing effects of your potion. You regain 15 HP!");
                        }
                        else
                        {
                            ego.CurrentHitPoints = ego.MaxHitPoints;
                            Console.WriteLine("You feel the soothing effects of your potion. Your HP are maxed out!");
                        }
                        // Without this reset, 3 would decrement into the 10 HP tier and give a
                        // third, weaker tick; setting it to 1 makes the decrement below end the
                        // effect.
                        if (ego.HotActive == 3)
                        {
                            ego.HotActive = 1;
                        }

                    }
                    else if (ego.HotActive < 7)
                    {
                        if (ego.CurrentHitPoints < ego.MaxHitPoints - 25)
                        {
                            ego.CurrentHitPoints += 25;
                            Console.WriteLine("You feel the soothing effects of your potion. You regain 25 HP!");
                        }
                        else
                        {
                            ego.CurrentHitPoints = ego.MaxHitPoints;
                            Console.WriteLine("You feel the soothing effects of your potion. Your HP are maxed out!");
                        }
                        // Same as above for the 25 HP tier: 5 is its second tick, so it is forced
                        // to 1 to end at 0 instead of sliding into the 15 HP tier.
                        if (ego.HotActive == 5)
                        {
                            ego.HotActive = 1;
                        }

                    }
                    // Runs for every positive value. A value above 6 matches no tier, heals
                    // nothing and steps down one per pass until it reaches the 25 HP tier.
                    ego.HotActive--;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }
                // The screen is cleared after the heal message's prompt, so each round's menu
                // starts on a fresh screen.
                Console.Clear();
                // The +5 AC from Defend stays up only through the enemy's reply. It is taken off
                // at the top of the next turn, before the menu, or after the loop if the fight
                // ends first. Moving this removal would let the bonus stack across turns.
                if (defending == true)
                {
                    {
                        ego.ArmorClass = ego.ArmorClass - 5;
                        defending = false;
                    }
                }
                // The opponent's health is shown only as the text GetHealthStatus returns, while
                // the player's own hit points are printed as numbers.
                string badGuyStatus = GetHealthStatus(badGuy.MaxHitPoints, badGuy.CurrentHitPoints);
                Console.WriteLine("Your Hit Points: " + ego.CurrentHitPoints + " / " + ego.MaxHitPoints);
                Console.WriteLine(badGuy.Name + "'s Status: " + badGuyStatus);
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine("What will you do?");
                Console.WriteLine("-------------------");
                Console.WriteLine("Inventory");
                Console.WriteLine("Attack");
                Console.WriteLine("Defend");
                // Only the toggle away from the current stance is offered; typing the toggle for
                // the stance already in use matches nothing and ends at the useless-command
                // message.
                if (fightingDefensively != true)
                {
                    Console.WriteLine("Fight defensively");
                }
                if (fightingDefensively == true)
                {
                    Console.WriteLine("Fight normally");
                }
                Console.WriteLine("Tap out");
                Console.WriteLine();
                Console.WriteLine();
                Console.Write("Your action: ");
                action = Console.ReadLine();
                // Main-menu commands are matched in lower case, while the inventory below switches
                // to title case; an item command such as use typed at this prompt matches nothing.
                action = action.ToLower();
                // The inventory is a nested loop. It exits only by Return, leaving action as
                // incomplete so no turn passes, or by using a potion, leaving action as Complete
                // so the opponent replies. Equipping and inspecting keep the player in the loop
                // and cost no turn.
                if (action == "inventory")
                {
                    browsingInventory = true;
                    while (browsingInventory == true)
                    {
                        Console.WriteLine();
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();
                        Console.WriteLine("Equipment:");
                        Console.WriteLine("Weapon: " + ego.EquippedWeapon.Name);
                        Console.WriteLine("Armor: " + ego.EquippedArmor.Name);
                        // The equipped shield named Forearm is shown as no shield, and the Unarmed
                        // weapon and Forearm shield entries are left out of the item list below.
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
                        // The names listed here are what the Use, Equip and Inspect commands must
                        // match after the input is title-cased.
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
                        // Input is lowercased and then title-cased in a fixed en-US culture. Item
                        // names are matched against it with exact, case-sensitive equality; potion
                        // names are title-cased the same way first.
                        action = textInfo.ToTitleCase(action);
                        // Return, Use, Equip and Inspect typed alone are told apart from the item
                        // forms by the trailing space: Use with nothing after it does not start
                        // with Use plus a space, so it reaches its own branch further down.
                        if (action == "Return")
                        {
                            action = "incomplete";
                            browsingInventory = false;
                        }
                        else if (action.StartsWith("Use "))
                        {
                            // The prefix sits at index 0 because StartsWith passed, so this strips
                            // the first four characters: Use Vial Of Corrosive becomes Vial Of
                            // Corrosive.
                            string itemName = action.Remove(action.IndexOf("Use "), 4);
                            // Armor, weapon and shield names are compared as stored, without
                            // title-casing, so a stored name must already read in title case to
                            // match. A match only prints Nothing happens and keeps the player in
                            // the inventory.
                            foreach (Armor armor in equippableArmor)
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
                            // Each break leaves only its own foreach, so the later lists are still
                            // searched after an earlier one matched.
                            foreach (Weapon weapon in equippableWeapon)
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
                            foreach (Shield shield in equippableShield)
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
                            // A potion stored as Vial of Corrosive becomes Vial Of Corrosive here
                            // and so matches the typed use vial of corrosive.
                            foreach (Potion potion in potionBelt)
                            {
                                string potionName = textInfo.ToTitleCase(potion.Name);
                                if (itemName == potionName)
                                {
                                    // Using a potion is the only inventory action that spends the
                                    // turn: Complete ends the inventory loop and, further down,
                                    // lets damage-over-time tick and the opponent reply.
                                    action = "Complete";
                                    browsingInventory = false;
                                    // Removing from potionBelt while enumerating it is only sound
                                    // because of the break below. Without it, the next MoveNext
                                    // would throw, since the list changed during the foreach.
                                    potionBelt.Remove(potion);
                                    // Potency above zero marks a potion to drink; the three
                                    // corrosive vials, matched by their stored names, start
                                    // damage-over-time on the opponent; any other potion goes to
                                    // ThrowPotion.
                                    if (potion.Potency > 0)
                                    {
                                        DrinkPotion(ego, potion);
                                    }
                                    else if (potion.Name == "Light Vial of Corrosive" || potion.Name == "Vial of Corrosive" || potion.Name == "Greater Vial of Corrosive")
                                    {
                                        // Each vial maps to a DotActive start of 2, 4 or 6, giving
                                        // two ticks of 5, 10 or 20 damage. The first tick lands in
                                        // this same pass, because action is Complete when the
                                        // damage-over-time block runs. A new vial replaces
                                        // whatever effect was running.
                                        if (potion.Name == "Light Vial of Corrosive")
                                        {
                                            ego.DotActive = 2;
                                        }
                                        else if (potion.Name == "Vial of Corrosive")
                                        {
                                            ego.DotActive = 4;
                                        }
                                        else if (potion.Name == "Greater Vial of Corrosive")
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
                                        ThrowPotion(badGuy, potion);
                                    }
                                    break;
                                }
                            }
                            // action is still the typed command only when no list matched the
                            // name, so this reports an unknown item and keeps the player in the
                            // inventory.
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
                        else if (action == "Use")
                        {
                            // Use with no item name costs nothing and returns to the inventory
                            // prompt.
                            action = "incomplete";
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("Use? Use WHAT?!");
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (action == "Equip")
                        {
                            // Equip typed alone shows a mock error screen followed by a hint; no
                            // item is looked up and no turn is used.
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
                        else if (action.StartsWith("Equip "))
                        {
                            // Strips the six-character Equip prefix. The matched item goes to
                            // GetDressed, GetEquipped or GetStrapped together with the lists they
                            // take; none of these ends the inventory loop, so changing gear never
                            // costs a turn.
                            string itemName = action.Remove(action.IndexOf("Equip "), 6);
                            foreach (Armor armor in equippableArmor)
                            {
                                string armorName = armor.Name;
                                if (itemName == armorName)
                                {
                                    action = "incomplete";
                                    GetDressed(ego, armor, equippableArmor);
                                    break;
                                }
                            }
                            foreach (Weapon weapon in equippableWeapon)
                            {
                                string weaponName = weapon.Name;
                                if (itemName == weaponName)
                                {
                                    action = "incomplete";
                                    GetEquipped(ego, weapon, equippableWeapon, equippableArmor, equippableShield);
                                    break;
                                }
                            }
                            foreach (Shield shield in equippableShield)
                            {
                                string shieldName = shield.Name;
                                if (itemName == shieldName)
                                {
                                    action = "incomplete";
                                    GetStrapped(ego, shield, equippableShield);
                                    break;
                                }
                            }
                            // Unlike the other unknown-name cases, action keeps the typed text
                            // here; the inventory loop goes on and the next read replaces it.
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
                        else if (action == "Inspect")
                        {
                            // Inspect typed alone prints a joke line and looks nothing up.
                            action = "incomplete";
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("-or gadget DOO DOO DOO DOO DOO DOOOO DOOOOOOO!");
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (action.StartsWith("Inspect "))
                        {
                            // Strips the eight-character Inspect prefix, then prints the
                            // description and stats of the item from whichever list holds that
                            // name.
                            string itemName = action.Remove(action.IndexOf("Inspect "), 8);
                            foreach (Armor armor in equippableArmor)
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
                                    Console.WriteLine("Dmg Reduction: " + armor.DamageReduction + "  " + "Crit Resist: " + armor.CritResist);
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }
                            }
                            foreach (Weapon weapon in equippableWeapon)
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
                                string shieldName = shield.Name;
                                if (itemName == shieldName)
                                {
                                    action = "incomplete";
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
                            foreach (Potion potion in potionBelt)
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
                            // Setting Complete here does not spend a turn: browsingInventory stays
                            // true, so the loop asks again and the next input overwrites action.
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
                // Toggling the stance also attacks in the same round, since action is rewritten to
                // fight, which the attack block below accepts. Both sides gain 1 AC, so the player
                // is harder to hit and also hits less often.
                if (action == "fight defensively" && fightingDefensively == false)
                {
                    action = "fight";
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
                // Mirrors the toggle above and likewise goes on to attack. The flag guards each
                // direction, so AC only changes in matched +1 and -1 pairs.
                if (action == "fight normally" && fightingDefensively == true)
                {
                    action = "fight";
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
                // Defend spends the turn without attacking; the opponent then replies against the
                // raised AC.
                if (action == "defend")
                {
                    action = "Complete";
                    defending = true;
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You take a defensive stance. You gain 5 AC.");
                    // This bonus is removed at the start of the next loop pass, or after the
                    // loop, not here.
                    ego.ArmorClass = ego.ArmorClass + 5;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }
                // Three words start an attack. The roll is compared to the opponent's AC less the
                // player's ToHitMod, so with AC 15 and ToHitMod 3 a roll of 12 to 19 hits, 20 is
                // always a critical hit, and 1 to 11 misses.
                if (action == "attack" || action == "fight" || action == "kill")
                {
                    action = "Complete";
                    roll = random.Next(1, 21);
                    Console.WriteLine();
                    Console.WriteLine();
                    // The verb follows the weapon's Class; a class outside these four prints no
                    // opening words before the hit or miss text.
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
                    // Normal hits stop at 19, so a natural 20 goes only to the critical branch
                    // below; the two checks are separate ifs but never both run on one roll.
                    if (roll >= (badGuy.ArmorClass - ego.ToHitMod) && roll < 20)
                    {
                        // Any hit with the Assassin's Dagger sets DotActive to 2, giving 5 damage
                        // this round and 5 the next, and replaces any stronger effect that was
                        // running.
                        if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                        {
                            ego.DotActive = 2;
                        }

                        // A hit with the Pogo Stick arms the flurry loop below with a bar of 5.
                        if (ego.EquippedWeapon.Name == "Pogo Stick")
                        {
                            ego.Flurry = ego.Flurry + 5;
                        }

                            
                        // Damage is one die roll from 1 to DamageDie plus the flat Damage bonus;
                        // with DamageDie 6 and Damage 2 it ranges from 3 to 8. No damage reduction
                        // is taken off the player's attacks, and the opponent's hit points may go
                        // below 0.
                        damage = random.Next(1, ego.DamageDie + 1) + ego.Damage;
                        Console.Write("and hit for " + damage + " damage!");
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    // A natural 20 hits whatever the opponent's AC, even when the normal threshold
                    // is above 20.
                    if (roll >= 20)
                    {
                        if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                        {
                            ego.DotActive = 2;
                        }

                        if (ego.EquippedWeapon.Name == "Pogo Stick")
                        {
                            ego.Flurry = ego.Flurry + 5;
                        }

                            
                        // Critical damage multiplies the normal roll by the player's
                        // CritMultiplier and the opponent's CritResist, then rounds. With
                        // multiplier 2, a die of 4 plus Damage 2 and CritResist 0.75 gives 2 × 6 ×
                        // 0.75 = 9. Math.Round rounds halves to even by default, so 4.5 becomes 4.
                        damage = (int)Math.Round(ego.CritMultiplier * (random.Next(1, ego.DamageDie + 1) + ego.Damage) * badGuy.CritResist);
                        Console.Write("and critically hit for " + damage + " damage!");
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    else if (roll < (badGuy.ArmorClass - ego.ToHitMod))
                    {
                        Console.Write("but miss!");
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }

                    // Flurry lives on ego rather than in a local, so it carries across turns. It
                    // is set back to 0 only by a miss. The loop ends only through that miss,
                    // because every hit raises the bar.
                    while (ego.Flurry > 0)
                    {
                        // Each flurry swing must beat the opponent's AC plus the current bar, so
                        // every hit makes the next one harder. With AC 12 and ToHitMod 2, a bar of
                        // 5 needs 15 to 19; a bar of 10 puts the threshold at 20, leaving only a
                        // natural 20 to continue.
                        roll = random.Next(1, 21);
                        Console.WriteLine();
                        Console.WriteLine();
                        // The flurry never checks the opponent's hit points, so it can keep
                        // swinging after they reach 0; the end checks at the bottom of the pass
                        // deal with the result.
                        Console.Write("Your pogo stick executes a FLURRY of attacks on " + badGuy.Name + ", ");
                        Thread.Sleep(1500);
                        if (roll >= (badGuy.ArmorClass + ego.Flurry - ego.ToHitMod) && roll < 20)
                        {
                            // A hit raises the bar by 5 and deals the same die-plus-Damage amount
                            // as a normal hit.
                            ego.Flurry = ego.Flurry + 5;
                            damage = random.Next(1, ego.DamageDie + 1) + ego.Damage;
                            Console.Write("and hits for " + damage + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (roll == 20)
                        {
                            // A natural 20 always lands and still raises the bar, so once the
                            // threshold passes 20 each further swing has a 1 in 20 chance to go
                            // on.
                            ego.Flurry = ego.Flurry + 5;
                            damage = (int)Math.Round(ego.CritMultiplier * (random.Next(1, ego.DamageDie + 1) + ego.Damage) * badGuy.CritResist);
                            Console.Write("and critically hits for " + damage + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (roll < (badGuy.ArmorClass + ego.Flurry - ego.ToHitMod))
                        {
                            // Clearing the bar is what ends the loop.
                            ego.Flurry = 0;
                            Console.Write("but misses!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                    }

                }

                // Tapping out ends the battle at once with no opponent reply: action becomes
                // incomplete, running damage-over-time is cleared, and JustFled is left set on
                // ego.
                if (action == "tap out")
                {
                    ego.DotActive = 0;
                    action = "incomplete";
                    battling = false;
                    ego.JustFled = true;
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You tap and beg for mercy. " + badGuy.Name + " drops his attack posture.");
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }
                // Any command not matched above lands here and costs no turn; after this point
                // action is either Complete or incomplete.
                if (action != "Complete" && action != "incomplete")
                {
                    action = "incomplete";
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("That didn't do anything useful.");
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                // Damage-over-time ticks only on passes where the player used a turn, and before
                // the opponent replies, so a tick that drops the opponent to 0 also stops the
                // reply. DotActive uses the same encoding as HotActive: 1-2 deal 5, 3-4 deal 10
                // and 5-6 deal 20 per tick.
                if (ego.DotActive > 0 && action != "incomplete")
                {
                    Console.WriteLine();
                    Console.WriteLine();
                    if (ego.DotActive < 3)
                    {
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - 5;
                        Console.WriteLine("Your enemy reels in pain and takes 5 points of damage!");
                    }
                    else if (ego.DotActive < 5)
                    {
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - 10;
                        Console.WriteLine("Your enemy reels in pain and takes 10 points of damage!");
                        // Forcing a tier's second tick to 1 makes the decrement end the effect
                        // instead of dropping into the weaker tier.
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
                    // Although the counter is kept on ego, the damage it causes goes to the
                    // opponent.
                    ego.DotActive--;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                // Heisenberg is picked out by name and uses his own move table; he never reaches
                // the shared pogo-stick or low-health attacks in the else branch.
                if (badGuy.Name == "Heisenberg")
                {
                    // The opponent replies only when the player used a turn and the opponent is
                    // still standing.
                    if (action == "Complete" && badGuy.CurrentHitPoints > 0)
                    {
                        Console.WriteLine("____________________________________________________");
                        // Hit points as a share of the maximum choose the reply: above a quarter
                        // he uses his move table, at or below a quarter he drinks a potion while
                        // any remain, otherwise he fires the machine gun. With 80 max, 20 HP gives
                        // exactly 0.25 and already counts as low.
                        healthRatio = (double)badGuy.CurrentHitPoints / badGuy.MaxHitPoints;
                        // One roll from 1 to 10 picks the move: 1 takes his pants off once and
                        // deals no damage that round, 1-2 throw the pizza, 3 is the sniper, 4 the
                        // bath, 5 the poison story, and 6-10 a plain attack.
                        heisenbergMove = random.Next(1, 11);
                        // Pants off needs health above a quarter, a move of 1 and pants still on,
                        // so it has a 1 in 10 chance on each reply until it happens.
                        if ((healthRatio > .25) && (heisenbergMove == 1) && (pantsOff == false))
                        {
                            pantsOff = true;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Heisenberg takes off his pants!");
                            Thread.Sleep(1500);
                        }
                        else if (healthRatio > .25)
                        {
                            if (heisenbergMove < 3)
                            {
                                // The bonus is added only on a normal hit; the critical formulas
                                // below leave bonusDamage out.
                                bonusDamage = random.Next(1, 6);
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("Heisenberg, screaming in frustration, throws a pizza onto a canopied work station! The pizza begins to bake under an intense lamp, and the cheese becomes scalding hot. The oils become turbulent, causing it to slide down and off the canopy!");
                                Thread.Sleep(7000);
                                Console.WriteLine();
                                Console.Write("It falls straight at your face, ");
                            }
                            else if (heisenbergMove == 3)
                            {
                                // The sniper's bonus of 10 to 20 also applies when the shot is
                                // reflected back at him.
                                bonusDamage = random.Next(10, 21);
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("Heisenberg raises two fingers, and a red beam appears on your chest. He throws his fingers forward, and a gunshot is heard!");
                                Thread.Sleep(4000);
                                // Holding the shield named The Mirror Shield turns the sniper
                                // around: heisenbergMove becomes -1, which sends the attack roll
                                // below to the branch that damages Heisenberg himself.
                                if (ego.EquippedShield.Name == "The Mirror Shield")
                                {
                                    heisenbergMove = -1;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine("Unbeknownst to Heisenberg, the sniper's beam drifted onto your mirror shield and reflected onto him!");
                                    Thread.Sleep(3000);
                                    Console.WriteLine();
                                    Console.Write("The sniper fires, ");
                                }
                                else
                                {
                                    Console.WriteLine();
                                    Console.Write("The sniper fires at you, ");
                                }
                            }
                            else if (heisenbergMove == 4)
                            {
                                bonusDamage = random.Next(15, 26);
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("Heisenberg offers you a bath! In need of relaxation, you get in. Suddenly, Heisenberg is standing over you with flesh-dissolving chemicals!");
                                Thread.Sleep(5000);
                                Console.WriteLine();
                                Console.Write("He pours the chemicals, ");
                            }
                            else if (heisenbergMove == 5)
                            {
                                bonusDamage = random.Next(10, 16);
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("Heisenberg tells you he poisoned someone near and dear to your heart. While this causes no direct damage, the mental distress manifests as physical harm!");
                                Thread.Sleep(5000);
                                Console.WriteLine();
                                Console.Write("Heisenberg's evil intent reaches out with its icy hand, ");
                            }
                            else
                            {
                                bonusDamage = 0;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Heisenberg attacks you, ");
                            }
                            Thread.Sleep(1500);
                            // The attack roll is separate from the move roll, so any move can hit,
                            // crit or miss.
                            roll = random.Next(1, 21);
                            // The reflected shot is rolled against his own AC and uses his own
                            // CritResist, and no damage reduction is subtracted; a normal hit
                            // still includes the sniper's bonus.
                            if (heisenbergMove == -1)
                            {
                                if (roll >= badGuy.ArmorClass && roll < 20)
                                {
                                    damage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage + bonusDamage;
                                    // A negative total is raised to 0 so a hit never adds hit
                                    // points to its target.
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write("and hits for " + damage + " damage!");
                                    badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                                if (roll == 20)
                                {
                                    damage = (int)Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * badGuy.CritResist);
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write("and critically hits for " + damage + " damage!");
                                    badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                                else if (roll < badGuy.ArmorClass)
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
                                // Against the player, a hit must reach the player's AC, which
                                // includes any Defend and stance bonuses, and the player's
                                // DamageReduction is subtracted. For example a die of 5, Damage 3
                                // and bonus 12 less reduction 4 deals 16.
                                if (roll >= ego.ArmorClass && roll < 20)
                                {
                                    damage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage + bonusDamage - ego.DamageReduction;
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write("and hits for " + damage + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                                if (roll == 20)
                                {
                                    // On a critical hit the reduction is taken after rounding, and
                                    // the product uses the player's CritResist rather than his
                                    // own.
                                    damage = (int)(Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write("and critically hits for " + damage + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                                else if (roll < ego.ArmorClass)
                                {
                                    Console.Write("but misses!");
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                            }
                        }
                        else if (healthRatio <= .25 && healthRatio > 0 && badGuy.PotionCount > 0)
                        {
                            badGuy.PotionCount--;
                            MonsterDrinkPotion(badGuy, badGuy.PotionType);
                        }
                        else if (healthRatio <= .25 && healthRatio > 0)
                        {
                            // The machine gun fires one burst per point the roll reaches above the
                            // player's AC, counting the equal roll too: with roll 18 and AC 14 it
                            // hits at 18, 17, 16, 15 and 14, five bursts of 5 to 15 less reduction
                            // each. It has no critical hit.
                            roll = random.Next(1, 21);
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("Heisenberg presses the button on a remote! Gesturing your attention, he points to the trunk of a car which pops open with a machine gun emerging.");
                            Thread.Sleep(5000);
                            Console.WriteLine();
                            Console.WriteLine("The gun fires!");
                            Thread.Sleep(1500);
                            if (roll >= ego.ArmorClass)
                            {
                                Console.WriteLine();
                                Console.WriteLine();
                                // roll drops by one per burst, so the loop ends once it falls
                                // below the AC.
                                while (roll >= ego.ArmorClass)
                                {
                                    damage = random.Next(5, 16) - ego.DamageReduction;
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.WriteLine("And hits for " + damage + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                    roll--;
                                    Thread.Sleep(500);
                                }
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            else if (roll < ego.ArmorClass)
                            {
                                Console.Write(" But misses!");
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                        }
                    }
                }
                else
                {
                    // Every other opponent shares this reply, with the same gate as Heisenberg's:
                    // a used turn and an opponent still standing.
                    if (action == "Complete" && badGuy.CurrentHitPoints > 0)
                    {
                        healthRatio = (double)badGuy.CurrentHitPoints / badGuy.MaxHitPoints;
                        // Above a quarter of its hit points the opponent makes a plain attack,
                        // followed by a flurry when it wields the Pogo Stick.
                        if (healthRatio > .25)
                        {
                            roll = random.Next(1, 21);
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write(badGuy.Name + " attacks you, ");
                            Thread.Sleep(1500);
                            if (roll >= ego.ArmorClass && roll < 20)
                            {
                                // badGuy.Weapon is read only to arm the flurry; the damage itself
                                // comes from badGuy's own DamageDie and Damage.
                                if (badGuy.Weapon.Name == "Pogo Stick")
                                {
                                    enemyFlurry += 5;
                                }
                                // Die roll plus Damage less the player's DamageReduction, floored
                                // at 0: a die of 2, Damage 1 and reduction 5 gives 0, not -2.
                                damage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write("and hits for " + damage + " damage!");
                                ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                // When a flurry is starting, the prompt is skipped for a short
                                // pause, so the follow-up swings print straight after this hit.
                                if (enemyFlurry > 0)
                                {
                                    Thread.Sleep(1000);
                                }
                                else
                                {
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                            }
                            // A critical hit also arms the flurry with the Pogo Stick; as
                            // elsewhere, reduction is taken off after rounding.
                            if (roll == 20)
                            {
                                if (badGuy.Weapon.Name == "Pogo Stick")
                                {
                                    enemyFlurry += 5;
                                }
                                damage = (int)(Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write("and critically hits for " + damage + " damage!");
                                ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                if (enemyFlurry > 0)
                                {
                                    Thread.Sleep(1000);
                                }
                                else
                                {
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                            }
                            else if (roll < ego.ArmorClass)
                            {
                                Console.Write("but misses!");
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            // Enemy flurry swings must beat the player's AC plus the bar, with no
                            // to-hit modifier. With AC 13 and a bar of 5, 18 or 19 hits, 20 always
                            // crits and continues, and anything lower clears the bar and ends the
                            // loop.
                            while (enemyFlurry > 0)
                            {
                                roll = random.Next(1, 21);
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("The pogo stick executes a FLURRY of attacks, ");
                                Thread.Sleep(1500);
                                if (roll >= (ego.ArmorClass + enemyFlurry) && roll < 20)
                                {
                                    enemyFlurry += 5;
                                    damage = random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage - ego.DamageReduction;
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write("and hits for " + damage + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                    Thread.Sleep(1000);
                                    Console.WriteLine();
                                    Console.WriteLine();
                                }
                                else if (roll == 20)
                                {
                                    enemyFlurry += 5;
                                    damage = (int)(Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write("and critically hits for " + damage + " damage!");
                                    ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                    Thread.Sleep(1000);
                                    Console.WriteLine();
                                    Console.WriteLine();
                                }
                                else if (roll < (ego.ArmorClass + enemyFlurry))
                                {
                                    enemyFlurry = 0;
                                    Console.Write("but misses!");
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                }
                            }
                        }
                        else if (healthRatio <= .25 && healthRatio > 0 && badGuy.PotionCount > 0)
                        {
                            // As with Heisenberg, a low-health opponent with potions left drinks
                            // one instead of attacking.
                            badGuy.PotionCount--;
                            MonsterDrinkPotion(badGuy, badGuy.PotionType);
                        }
                        else if(healthRatio <= .25 && healthRatio > 0)
                        {
                            // With no potions left, the low-health attack depends on the
                            // opponent's name; any other name falls back to a plain attack.
                            roll = random.Next(1, 21);
                            if(badGuy.Name == "Jesse")
                            {
                                // Jesse's gun takes 5 off the roll, so his rolls run from -4 to
                                // 15: harder to land and never critical, but a hit deals a flat 20
                                // to 30 before reduction.
                                roll -= 5;
                            }
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine();
                            if (badGuy.Name == "Dude on a Pogo Stick")
                            {
                                Console.Write(badGuy.Name + " charges forward!");
                            }
                            else if (badGuy.Name == "Jesse")
                            {
                                Console.Write(badGuy.Name + " pulls out a gun and fires!");
                            }
                            else if (badGuy.Name == "Narrator")
                            {
                                Console.Write(badGuy.Name + " puts on some hip furs and radical shades! In sheer awe, you drop your guard; " + badGuy.Name + " takes advantage and round-houses you in the face!");
                                // The normal hit branch needs a roll below 20 and the critical
                                // test below is >= 20, so forcing 100 makes the Narrator's move
                                // always land as a critical hit.
                                roll = 100;
                                Thread.Sleep(2000);
                            }
                            else
                            {
                                Console.Write(badGuy.Name + " attacks you, ");
                            }
                            Thread.Sleep(1500);
                            if (roll >= ego.ArmorClass && roll < 20)
                            {
                                if (badGuy.Name == "Dude on a Pogo Stick")
                                {
                                    // The charge doubles the rolled damage before reduction: a die
                                    // of 4 plus Damage 2 gives 12, less the player's reduction.
                                    damage = (2 * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) - ego.DamageReduction);
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write(" And hits for " + damage + " damage!");
                                }
                                else if (badGuy.Name == "Jesse")
                                {
                                    damage = (random.Next(20, 31) - ego.DamageReduction);
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write(" And hits for " + damage + " damage!");
                                }
                                else
                                {
                                    damage = (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage - ego.DamageReduction);
                                    if (damage < 0) {
                                        damage = 0;
                                    }
                                    Console.Write("and hits for " + damage + " damage!");
                                }
                                // Each normal-hit variant prints its own message first; the hit
                                // points are taken off here once for all of them.
                                ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            if (roll >= 20)
                            {
                                // The three critical branches share one formula and differ only in
                                // their message, the Narrator's starting on a new line after his
                                // long intro.
                                if (badGuy.Name == "Dude on a Pogo Stick")
                                {
                                    damage = (int)(Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write(" And critically hits for " + damage + " damage!");
                                }
                                else if (badGuy.Name == "Narrator")
                                {
                                    damage = (int)(Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.WriteLine();
                                    Console.Write("And critically hits for " + damage + " damage!");
                                }
                                else
                                {
                                    damage = (int)(Math.Round(badGuy.CritMultiplier * (random.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                                    if (damage < 0)
                                    {
                                        damage = 0;
                                    }
                                    Console.Write("and critically hits for " + damage + " damage!");
                                }
                                ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            else if (roll < ego.ArmorClass)
                            {
                                // These two opponents' opening lines end in an exclamation, so
                                // their miss text starts with a space and a capital.
                                if(badGuy.Name == "Dude on a Pogo Stick" || badGuy.Name == "Jesse")
                                {
                                    Console.Write(" But misses!");
                                }
                                else
                                {
                                    Console.Write("but misses!");
                                }
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                        }
                    }
                }

                // The last opponent of the wave falling ends the battle. The stance AC is rolled
                // back because ego and badGuy outlive this method.
                if (badGuy.CurrentHitPoints <= 0 && opponentsLeft == 1)
                {
                    ego.DotActive = 0;
                    battling = false;
                    // Clearing the flag here keeps the after-loop rollback from taking the stance
                    // AC off a second time.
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
                // In a wave, the same badGuy object is reused with full HP for the next opponent.
                // Its AC, potion count and other stats carry over, and the damage-over-time effect
                // is cleared.
                if (badGuy.CurrentHitPoints <= 0 && opponentsLeft > 1)
                {
                    ego.DotActive = 0;
                    // The == 1 test above runs first, so going from 2 to 1 here cannot also
                    // trigger the win in this pass; with mode 3 the battle ends on the third
                    // defeat.
                    opponentsLeft--;
                    badGuy.CurrentHitPoints = badGuy.MaxHitPoints;
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine(badGuy.Name + " has been defeated!");
                    Console.WriteLine();
                    Thread.Sleep(1500);
                    Console.WriteLine("But another engages!");
                    Thread.Sleep(2000);
                }
                if (ego.CurrentHitPoints <= 0)
                {
                    // A loss clears damage-over-time and undoes the stance AC the same way a win
                    // does, and ends the loop.
                    ego.DotActive = 0;
                    battling = false;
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

            // A fight that ended in the round the player defended, or by a tap out while fighting
            // defensively, gives that AC back here.
            if (defending == true)
            {
                ego.ArmorClass = ego.ArmorClass - 5;
            }
            if (fightingDefensively == true)
            {
                ego.ArmorClass = ego.ArmorClass - 1;
                badGuy.ArmorClass = badGuy.ArmorClass - 1;
            }
        }
    }
}
