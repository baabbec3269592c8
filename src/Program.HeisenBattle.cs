/*
 * Runs a console battle as a loop of rounds. Each pass applies any pending heal-over-time to the
 * player, drops the previous round's Defend bonus, prints the status menu, reads a command and
 * resolves it. It may then give badGuy a turn, applies the player's damage-over-time to badGuy,
 * and checks for a win or a loss. The string in action carries each command's outcome to these
 * later stages: "Complete" lets badGuy act while it has HP and lets the damage tick, "incomplete"
 * skips both, and any other leftover value is reported as useless and turned into "incomplete".
 * badGuy's move comes from a 1 to 10 roll above a quarter of its HP, and from its potion count or
 * a machine-gun barrage at a quarter or less.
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
        /// One fight against badGuy, driven by console input until one side reaches 0 HP or the
        /// player flees. The four lists are mutated in place: a used potion is removed from
        /// potionBelt, and the equip helpers receive the item lists. On every exit path the
        /// defensive-stance +1 AC is undone on both sides, and a Defend bonus still pending when
        /// the loop ends is taken back, so stats leave the fight as they came in.
        /// </summary>
        private static void HeisenBattle(Stats ego, BadGuyStats badGuy, List<Potion> potionBelt, List<Armor> equippableArmor, List<Weapon> equippableWeapon, List<Shield> equippableShield)
        {
            // One Random serves every roll in the fight. Random.Next excludes its upper bound, so
            // Next(1, 21) gives 1 through 20 and Next(1, DamageDie + 1) gives 1 through DamageDie;
            // a DamageDie of 0 makes Next(1, 1) return 1.
            var random = new Random();
            bool battleRaging = true;
            // Set while the stance's +1 armor class sits on both ego and badGuy. The win, loss and
            // after-loop code read it so that +1 comes off both sides exactly once.
            bool fightDefensively = false;
            // Set in the round the player picks Defend, so the +5 can be found and removed later.
            bool defending = false;
            // Holds the typed command, then the outcome marker. "Complete" grants badGuy a turn
            // and a damage-over-time tick, "incomplete" grants neither, and any other value left
            // at the catch-all check is reported as useless.
            string action;
            bool browsingInventory;
            int toHit = 1;
            int damage = 0;
            double healthLevel = 1d;
            int heisenbergMove = 1;
            // Extra damage added by a special attack. A plain attack (roll 6..10) sets it to 0.
            int bonusDamage = 1;
            // Becomes true the first time a roll of 1 is spent on the pants. After that a roll of
            // 1 falls through to the pizza attack instead.
            bool pantsOff = false;
            // Inventory input is title-cased with this before matching, and so are the potion
            // names. Example: "use light vial of corrosive" becomes "Use Light Vial Of Corrosive",
            // which finds "Light Vial of Corrosive".
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;


            // A flee, a win and a loss each clear battleRaging, but the rest of that pass still
            // runs. So a lethal parting attack during a flee still reaches the loss check below.
            while (battleRaging)
            {


                // Heal-over-time ticks once per pass, before the menu, even in passes where the
                // command ends up "incomplete". The counter picks the amount, and each starting
                // value lasts two ticks: 2 heals 10 then 10, 4 heals 15 then 15 (4 drops to 3,
                // which resets to 1 and then to 0), and 6 heals 25 then 25. Values of 7 or more
                // match no branch and only count down.
                if (ego.HotActive > 0)
                {
                    Console.WriteLine();
                    Console.WriteLine();
                    if (ego.HotActive < 3)
                    {
                        // Heals are capped at MaxHitPoints. Example with MaxHitPoints 50: at 38
                        // HP, 38 < 40, so HP becomes 48. At 40 HP or more, HP is set straight to
                        // 50.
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
                        // Resetting 3 to 1 lets the decrement below end the effect, so a 15-point
                        // heal runs for two ticks rather than dropping into the 10-point range.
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
                        // The same reset for the 25-point range: 5 becomes 1, then 0 after this
                        // tick.
                        if (ego.HotActive == 5)
                        {
                            ego.HotActive = 1;
                        }
                    }
                    // Every tick counts down here, including those just reset to 1.
                    ego.HotActive--;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                // The screen is cleared only after the heal message has been acknowledged with
                // ENTER.
                Console.Clear();

                // The Defend bonus comes off here. This is after badGuy's turn in the round it was
                // granted and before the next command is chosen, so it covers at most one badGuy
                // turn.
                if (defending)
                {
                    ego.ArmorClass = ego.ArmorClass - 5;
                    defending = false;
                }



                // badGuy's HP is shown only as the text this helper returns for its max and
                // current HP. The player's own HP is printed as numbers.
                string badGuyStatus = GetHealthDescriptionInHeisenBattle(badGuy.MaxHitPoints, badGuy.CurrentHitPoints);

                Console.WriteLine("Your Hit Points: " + ego.CurrentHitPoints.ToString() + " / " + ego.MaxHitPoints.ToString());
                Console.WriteLine(badGuy.Name + "'s Status: " + badGuyStatus);
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine("What will you do?");
                Console.WriteLine("-------------------");
                Console.WriteLine("Inventory");
                Console.WriteLine("Attack");
                Console.WriteLine("Defend");
                // Only one of the two stance commands is offered, matching the current value of
                // fightDefensively.
                if (!fightDefensively)
                {
                    Console.WriteLine("Fight defensively");
                }
                if (fightDefensively)
                {
                    Console.WriteLine("Fight normally");
                }
                Console.WriteLine("Flee");
                Console.WriteLine();
                Console.WriteLine();

                Console.Write("Your action: ");

                // Commands are matched exactly after lowercasing, with no trimming: "inventory",
                // "attack", "fight" or "kill", "defend", "fight defensively", "fight normally" and
                // "flee". So " attack" with a leading space reaches the catch-all and costs no
                // turn.
                action = Console.ReadLine();
                action = action.ToLower();

                // The inventory loop ends only on Return, which leaves "incomplete" and so no
                // badGuy turn, or after a potion is used, which leaves "Complete". Every other
                // input shows a message and prompts again, and the next input overwrites whatever
                // that input left in action.
                if (action == "inventory")
                {
                    browsingInventory = true;

                    while (browsingInventory)
                    {
                        Console.WriteLine();
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();
                        Console.WriteLine("Equipment:");
                        Console.WriteLine("Weapon: " + ego.EquippedWeapon.Name);
                        Console.WriteLine("Armor: " + ego.EquippedArmor.Name);
                        // A shield named "Forearm" is reported as no shield. Weapons named
                        // "Unarmed" and shields named "Forearm" are also left out of the inventory
                        // listing below.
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

                        // Lowercasing must come before ToTitleCase, because ToTitleCase leaves
                        // words written entirely in capitals unchanged. Without it, "USE VIAL"
                        // would stay as typed and match nothing.
                        action = Console.ReadLine();
                        action = action.ToLower();
                        action = textInfo.ToTitleCase(action);
                        // Returning costs no turn: "incomplete" skips both badGuy's move and the
                        // damage-over-time tick.
                        if (action == "Return")
                        {
                            action = "incomplete";
                            browsingInventory = false;
                        }
                        else if (action.StartsWith("Use "))
                        {
                            // StartsWith guarantees IndexOf returns 0, so this drops the first
                            // four characters. Example: "Use Light Vial Of Corrosive" leaves
                            // "Light Vial Of Corrosive". Input "use " leaves an empty name that
                            // matches nothing.
                            string itemName = action.Remove(action.IndexOf("Use "), 4);

                            // Armor, weapons and shields can be named but not used. A match prints
                            // "Nothing happens.", costs no turn and keeps the inventory open.
                            // These names are compared as stored, without the title-casing that
                            // potion names get.
                            foreach (Armor armor in equippableArmor)
                            {
                                string useCheck = armor.Name;
                                if (itemName == useCheck)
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
                            foreach (Weapon weapon in equippableWeapon)
                            {
                                string useCheck = weapon.Name;
                                if (itemName == useCheck)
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
                                string useCheck = shield.Name;
                                if (itemName == useCheck)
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
                            // Title-casing the stored name lets a name with a lowercase word such
                            // as "of" match the title-cased input.
                            foreach (Potion potion in potionBelt)
                            {
                                string useCheck = textInfo.ToTitleCase(potion.Name);
                                if (itemName == useCheck)
                                {
                                    action = "Complete";
                                    browsingInventory = false;
                                    // The break after this block is needed. Removing from
                                    // potionBelt inside its own foreach makes the enumerator throw
                                    // on its next step.
                                    potionBelt.Remove(potion);
                                    // There are three kinds of potion. Positive Potency is drunk
                                    // by the player through its helper, the three corrosive names
                                    // set the damage-over-time counter, and any other potion is
                                    // thrown at badGuy through its helper. Each ends browsing and
                                    // spends the turn.
                                    if (potion.Potency > 0)
                                    {
                                        DrinkSoothingPotionForEgoInHeisenBattle(ego, potion);
                                    }
                                    else if (potion.Name == "Light Vial of Corrosive" || potion.Name == "Vial of Corrosive" || potion.Name == "Greater Vial of Corrosive")
                                    {
                                        // The count set here drives the tick after badGuy's turn:
                                        // 2 gives two hits of 5, 4 gives two of 10 and 6 gives two
                                        // of 20. It replaces any count already running instead of
                                        // adding to it.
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
                                        // A corrosive vial deals no damage when thrown. All of its
                                        // damage comes from later ticks, and the first falls at
                                        // the end of this same round.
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
                                        ThrowPotionAtBadGuyInHeisenBattle(badGuy, potion);
                                    }
                                    break;
                                }
                            }
                            // Reached only when nothing matched, since every match above sets
                            // action to one of these two markers. The player stays in the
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
                            // A bare "Use" with no item name costs no turn.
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
                            // A bare "Equip" prints two messages and costs no turn. It needs its
                            // own check because it does not start with "Equip " and would
                            // otherwise reach no branch.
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
                            // Drops the first six characters, "Equip " with its space, leaving the
                            // item name to compare.
                            string itemName = action.Remove(action.IndexOf("Equip "), 6);

                            foreach (Armor armor in equippableArmor)
                            {
                                string equipCheck = armor.Name;
                                if (itemName == equipCheck)
                                {
                                    action = "incomplete";
                                    // Equipping sets "incomplete", so it costs no turn and the
                                    // inventory stays open. The helpers receive the matching item
                                    // lists, and what they change in ego and the lists is decided
                                    // there.
                                    GetDressed(ego, armor, equippableArmor);
                                    break;
                                }
                            }
                            foreach (Weapon weapon in equippableWeapon)
                            {
                                string equipCheck = weapon.Name;
                                if (itemName == equipCheck)
                                {
                                    action = "incomplete";
                                    GetEquipped(ego, weapon, equippableWeapon, equippableArmor, equippableShield);
                                    break;
                                }
                            }
                            foreach (Shield shield in equippableShield)
                            {
                                string equipCheck = shield.Name;
                                if (itemName == equipCheck)
                                {
                                    action = "incomplete";
                                    GetStrapped(ego, shield, equippableShield);
                                    break;
                                }
                            }
                            // When nothing matched, action still holds the "Equip ..." text.
                            // Browsing continues and the next input replaces it, so the catch-all
                            // after the inventory never sees it.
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
                            // A bare "Inspect" costs no turn.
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
                            // Drops the first eight characters, "Inspect " with its space.
                            string itemName = action.Remove(action.IndexOf("Inspect "), 8);

                            // Inspecting shows an item's description and stats. A match sets
                            // "incomplete" and browsing continues, so it costs no turn.
                            foreach (Armor armor in equippableArmor)
                            {
                                string armorCheck = armor.Name;
                                if (itemName == armorCheck)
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
                                string weaponCheck = weapon.Name;
                                if (itemName == weaponCheck)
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
                                string shieldCheck = shield.Name;
                                if (itemName == shieldCheck)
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
                            // When nothing matched, action becomes "Complete", but browsing goes
                            // on and the next input overwrites it. So an unknown inspect still
                            // costs no turn.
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
                // Changing stance also attacks: action is rewritten to "fight", which the attack
                // branch below accepts in the same pass. Typing the stance that is already active
                // matches neither branch and reaches the catch-all, costing no turn.
                if (action == "fight defensively" && fightDefensively == false)
                {
                    action = "fight";
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You begin fighting defensively. Both you and your opponent gain 1 AC.");
                    // The +1 goes on both sides, so the player is harder to hit but also needs one
                    // more on the d20 to hit badGuy.
                    ego.ArmorClass = ego.ArmorClass + 1;
                    badGuy.ArmorClass = badGuy.ArmorClass + 1;
                    fightDefensively = true;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }
                if (action == "fight normally" && fightDefensively == true)
                {
                    action = "fight";
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You begin fighting normally. Both your and your opponent's ACs return to normal.");
                    // Takes back exactly the +1 that was added to each side when the stance began.
                    ego.ArmorClass = ego.ArmorClass - 1;
                    badGuy.ArmorClass = badGuy.ArmorClass - 1;
                    fightDefensively = false;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }
                // Defend spends the turn without attacking. badGuy still acts and the
                // damage-over-time still ticks.
                if (action == "defend")
                {
                    action = "Complete";
                    defending = true;
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("You take a defensive stance. You gain 5 AC.");
                    ego.ArmorClass = ego.ArmorClass + 5;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }
                // One d20 roll decides hit, crit or miss. The damage is not reduced by anything on
                // badGuy's side.
                if (action == "attack" || action == "fight" || action == "kill")
                {
                    action = "Complete";
                    toHit = random.Next(1, 21);
                    Console.WriteLine();
                    Console.WriteLine();
                    // The verb depends on the weapon's Class. A class other than these four prints
                    // no verb before the result.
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

                    // A hit needs toHit at or above badGuy.ArmorClass minus ego.ToHitMod, and a 20
                    // is left to the crit branch. Example: ArmorClass 14 and ToHitMod 2 give hits
                    // on 12 to 19, a crit on 20 and misses on 1 to 11.
                    if (toHit >= (badGuy.ArmorClass - ego.ToHitMod) && toHit < 20)
                    {
                        // Each hit with this weapon sets the counter to 2, meaning two later ticks
                        // of 5, and replaces any longer corrosive count.
                        if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                        {
                            ego.DotActive = 2;
                        }
                        // Each hit or crit with this weapon adds 5 to Flurry, which starts the
                        // extra-attack loop below.
                        if (ego.EquippedWeapon.Name == "Pogo Stick")
                        {
                            ego.Flurry = ego.Flurry + 5;
                        }
                        // Example: DamageDie 8 and Damage 3 give 4 to 11 points.
                        damage = random.Next(1, (ego.DamageDie + 1)) + ego.Damage;
                        Console.Write("and hit for " + damage.ToString() + " damage!");
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    // This is a separate if, and the else-if pairs with it. So a 20 always crits,
                    // even when the hit threshold is above 20, and a non-20 roll below the
                    // threshold misses.
                    if (toHit == 20)
                    {
                        if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                        {
                            ego.DotActive = 2;
                        }
                        if (ego.EquippedWeapon.Name == "Pogo Stick")
                        {
                            ego.Flurry = ego.Flurry + 5;
                        }
                        // Crit damage is CritMultiplier times (die + Damage) times
                        // badGuy.CritResist, rounded. Example: multiplier 2, die 5 and Damage 3
                        // with CritResist 0.75 give 12. Math.Round rounds halves to even, so a
                        // product of 10.5 becomes 10.
                        damage = (int)Math.Round((ego.CritMultiplier * (random.Next(1, (ego.DamageDie + 1)) + ego.Damage) * badGuy.CritResist));
                        Console.Write("and critically hit for " + damage.ToString() + " damage!");
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    else if (toHit < (badGuy.ArmorClass - ego.ToHitMod))
                    {
                        Console.Write("but miss!");
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }

                    // Runs whenever Flurry is positive after the attack, whatever the weapon, and
                    // ends only when a miss sets Flurry to 0. Each extra hit adds 5 to Flurry, and
                    // so to the roll needed next time.
                    while (ego.Flurry > 0)
                    {
                        toHit = random.Next(1, 21);
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Your pogo stick executes a FLURRY of attacks on " + badGuy.Name + ", ");
                        Thread.Sleep(1500);

                        // Example: ArmorClass 14, ToHitMod 2 and Flurry 5 need 17 or more. After
                        // that hit Flurry is 10 and the threshold is 22, so only a natural 20
                        // keeps the flurry going.
                        if (toHit >= ((badGuy.ArmorClass + ego.Flurry) - ego.ToHitMod) && toHit < 20)
                        {
                            ego.Flurry = ego.Flurry + 5;
                            damage = random.Next(1, (ego.DamageDie + 1)) + ego.Damage;
                            Console.Write("and hits for " + damage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (toHit == 20)
                        {
                            ego.Flurry = ego.Flurry + 5;
                            damage = (int)Math.Round((ego.CritMultiplier * (random.Next(1, (ego.DamageDie + 1)) + ego.Damage) * badGuy.CritResist));
                            Console.Write("and critically hits for " + damage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (toHit < ((badGuy.ArmorClass + ego.Flurry) - ego.ToHitMod))
                        {
                            // A miss is the only way out of the loop.
                            ego.Flurry = 0;
                            Console.Write("but misses!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                    }
                }

                // Fleeing always ends the battle but gives badGuy a free attack. action becomes
                // "incomplete", so badGuy gets no regular turn and no damage-over-time tick
                // follows.
                if (action == "flee")
                {
                    action = "incomplete";
                    // Any running damage-over-time on badGuy is cancelled.
                    ego.DotActive = 0;
                    battleRaging = false;
                    // ego's Location is moved to its FleeLocation and JustFled is raised.
                    ego.JustFled = true;
                    ego.Location = ego.FleeLocation;
                    toHit = random.Next(1, 21);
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

                    // The parting attack compares against ego.ArmorClass, which still includes the
                    // stance's +1. The previous round's Defend bonus is already gone, and
                    // ego.DamageReduction is not subtracted.
                    if (toHit >= ego.ArmorClass && toHit < 20)
                    {
                        damage = random.Next(1, (badGuy.DamageDie + 1)) + badGuy.Damage;
                        Console.Write("and hits for " + damage.ToString() + " damage!");
                        ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    if (toHit == 20)
                    {
                        // Crit damage is badGuy.CritMultiplier times (die + Damage) times
                        // ego.CritResist, rounded. A 20 always crits.
                        damage = (int)Math.Round((badGuy.CritMultiplier * (random.Next(1, (badGuy.DamageDie + 1)) + badGuy.Damage) * ego.CritResist));
                        Console.Write("and critically hits for " + damage.ToString() + " damage!");
                        ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    else if (toHit < ego.ArmorClass)
                    {
                        Console.Write("but misses!");
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }

                }

                // Typos, unknown commands and a request for the stance already in effect land
                // here. Turning them into "incomplete" keeps them from costing a turn or ticking
                // damage.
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


                // badGuy acts only after a command that spent the turn and only while it still has
                // HP. So an attack that kills it gets no counterattack.
                if (action == "Complete" && badGuy.CurrentHitPoints > 0)
                {
                    // The cast to double keeps the fraction from being truncated by integer
                    // division. Example: 30 of 100 HP gives 0.30, above a quarter, while 25 of 100
                    // gives exactly 0.25, which counts as low health.
                    healthLevel = (double)badGuy.CurrentHitPoints / badGuy.MaxHitPoints;
                    // Above a quarter HP, this 1 to 10 roll picks the move: 1 takes off the pants
                    // the first time, 1 or 2 is the pizza, 3 the sniper, 4 the bath, 5 the threat,
                    // and 6 to 10 a plain attack.
                    heisenbergMove = random.Next(1, 11);

                    // Taking off the pants uses the whole turn with no attack roll.
                    if (healthLevel > .25d && heisenbergMove == 1 && pantsOff == false)
                    {
                        pantsOff = true;
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Heisenberg takes off his pants!");
                        Thread.Sleep(1500);
                    }

                    else if (healthLevel > .25d)
                    {
                        if (heisenbergMove < 3)
                        {
                            // Random.Next excludes its upper bound, so this bonus is 1 to 5. The
                            // sniper's is 10 to 20, the bath's 15 to 25 and the threat's 10 to 15.
                            bonusDamage = random.Next(1, 6);

                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("Heisenberg, screaming in frustration, throws a pizza onto a canopied work station! The pizza begins to bake under an intense lamp, and the cheese becomes scalding hot. The oils become turbulent, causing it to slide down and off the canopy!");
                            Thread.Sleep(7000);
                            Console.WriteLine();
                            Console.Write("It falls straight at your face, ");
                        }
                        else if (heisenbergMove == 3)
                        {
                            bonusDamage = random.Next(10, 21);

                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("Heisenberg raises two fingers, and a red beam appears on your chest. He throws his fingers forward, and a gunshot is heard!");
                            Thread.Sleep(4000);
                            // The mirror shield turns the sniper shot back on the villain.
                            // heisenbergMove is set to -1 so the roll below resolves against the
                            // villain's AC and HP.
                            if (ego.EquippedShield.Name == "The Mirror Shield")
                            {
                                // -1 lies outside the 1 to 10 roll range, so the check below can
                                // read it only as a reflected shot.
                                heisenbergMove = -1;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("Unbeknownst to Heisenberg, the sniper's beam drifted onto your mirror shield, and reflected onto him!");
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

                            Console.WriteLine("____________________________________________________");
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

                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("Heisenberg tells you he poisoned someone near and dear to your heart. While this causes no direct damage, the mental distress manifests as physical harm!");
                            Thread.Sleep(5000);
                            Console.WriteLine();
                            Console.Write("Heisenberg's evil intent reaches out with its icy hand, ");
                        }
                        else
                        {
                            // A plain attack carries no bonus, leaving die plus Damage minus
                            // DamageReduction.
                            bonusDamage = 0;
                            Console.WriteLine("____________________________________________________");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Heisenberg attacks you, ");
                        }

                        Thread.Sleep(1500);


                        // One d20 roll serves whichever target the move ended up aimed at.
                        toHit = random.Next(1, 21);
                        if (heisenbergMove == -1) //shield reflection
                        {
                            // A reflected hit adds the sniper bonus. A reflected crit, though,
                            // uses the normal crit formula with no bonusDamage, scaled by the
                            // villain's own CritResist.
                            if (toHit >= badGuy.ArmorClass && toHit < 20)
                            {
                                damage = random.Next(1, (badGuy.DamageDie + 1)) + badGuy.Damage + bonusDamage;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write("and hits for " + damage.ToString() + " damage!");
                                badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            if (toHit == 20)
                            {
                                damage = ((int)(Math.Round(badGuy.CritMultiplier * (random.Next(1, (badGuy.DamageDie + 1)) + badGuy.Damage) * badGuy.CritResist)));
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write("and critically hits for " + damage.ToString() + " damage!");
                                badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                            else if (toHit < badGuy.ArmorClass)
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
                            // A normal hit is die + Damage + bonusDamage − DamageReduction,
                            // floored at 0. Example: die 6, Damage 4, bonusDamage 12, DR 5 gives
                            // 17. The crit formula below leaves out bonusDamage.
                            if (toHit >= ego.ArmorClass && toHit < 20)
                            {
                                damage = random.Next(1, (badGuy.DamageDie + 1)) + badGuy.Damage + bonusDamage - ego.DamageReduction;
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
                            if (toHit == 20)
                            {
                                // Example: CritMultiplier 2, die 3 and Damage 4 with
                                // ego.CritResist 1 give 14, and DamageReduction 5 leaves 9. The
                                // reduction is taken after rounding.
                                damage = ((int)(Math.Round(badGuy.CritMultiplier * (random.Next(1, (badGuy.DamageDie + 1)) + badGuy.Damage) * ego.CritResist))) - ego.DamageReduction;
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
                            else if (toHit < ego.ArmorClass)
                            {
                                Console.Write("but misses!");
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                        }
                    }
                    else if (healthLevel <= .25d && healthLevel > 0d && badGuy.PotionCount > 0)
                    {
                        // At a quarter of its HP or less, badGuy spends its turns drinking while
                        // PotionCount lasts. The count drops before the helper handles PotionType.
                        badGuy.PotionCount = badGuy.PotionCount - 1;
                        DrinkPotionForBadGuyInHeisenBattle(badGuy, badGuy.PotionType);
                    }
                    else if (healthLevel <= .25d && healthLevel > 0d)
                    {
                        // At low health with no potions left, one d20 roll sets the size of a
                        // barrage rather than a single hit.
                        toHit = random.Next(1, 21);
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Heisenberg presses the button on a remote! Gesturing your attention, he points to the trunk of a car which pops open with a machine gun emerging.");
                        Thread.Sleep(5000);
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("The gun fires!");
                        Thread.Sleep(1500);
                        Console.WriteLine();
                        if (toHit >= ego.ArmorClass)
                        {
                            Console.WriteLine();
                            Console.WriteLine();
                            // Each bullet lowers toHit by one until it drops below ego.ArmorClass,
                            // so toHit minus ArmorClass plus one bullets land. Example: 17 against
                            // AC 14 fires four, and 20 against AC 14 fires seven. A 20 has no
                            // other special meaning here.
                            while (toHit >= ego.ArmorClass)
                            {
                                // Each bullet deals 5 to 15 before DamageReduction, floored at 0.
                                // No bonus or crit multiplier applies.
                                damage = random.Next(5, 16) - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write("And hits for " + damage.ToString() + " damage!");
                                ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                toHit--;
                                Thread.Sleep(500);
                                Console.WriteLine();
                            }
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (toHit < ego.ArmorClass)
                        {
                            Console.Write(" But misses!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                    }
                }
                // The player's damage-over-time hurts badGuy once per round that spent a turn,
                // after badGuy's move. Rounds marked "incomplete", such as returning from the
                // inventory or fleeing, do not tick. Like the heal counter, each starting value of
                // 2, 4 or 6 lasts two ticks.
                if (ego.DotActive > 0 && action != "incomplete")
                {
                    Console.WriteLine();
                    Console.WriteLine();
                    if (ego.DotActive < 3)
                    {
                        // A count of 1 to 2 deals 5 points, 3 to 4 deals 10, and 5 to 6 deals 20.
                        // Counts of 7 or more only count down.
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
                // Checked before the loss. A round where both sides reach 0 HP therefore counts as
                // a win, as when badGuy's blow is followed by a fatal damage tick, because the
                // refill below lifts the player's HP before the loss check reads it.
                if (badGuy.CurrentHitPoints <= 0d)
                {
                    ego.CurrentHitPoints = ego.MaxHitPoints;
                    battleRaging = false;
                    ego.DotActive = 0;
                    // The stance's +1 is removed here and the flag is cleared, so the cleanup
                    // after the loop does not remove it a second time.
                    if (fightDefensively)
                    {
                        fightDefensively = false;
                        ego.ArmorClass = ego.ArmorClass - 1;
                        badGuy.ArmorClass = badGuy.ArmorClass - 1;
                    }
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine("Heisenberg:");
                    Console.WriteLine();
                    Console.Write("\"I did it...\"");
                    Thread.Sleep(1000);
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.Write("\"I did it for me.\"");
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
                // A loss leaves ego's HP at 0 or below. Only a win refills it.
                if (ego.CurrentHitPoints <= 0d)
                {
                    battleRaging = false;
                    ego.DotActive = 0;
                    if (fightDefensively)
                    {
                        fightDefensively = false;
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

            // A fight that ended in the round the player defended, or by a flee while fighting
            // defensively, gives that AC back here.
            if (defending)
            {
                ego.ArmorClass = ego.ArmorClass - 5;
            }
            if (fightDefensively)
            {
                ego.ArmorClass = ego.ArmorClass - 1;
                badGuy.ArmorClass = badGuy.ArmorClass - 1;
            }
        }
    }
}
