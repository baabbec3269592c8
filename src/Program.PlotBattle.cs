/*
 * Runs a turn-based console fight between the player's Stats and a BadGuyStats opponent, one round
 * per pass of a loop that ends on a win, a loss or a flee. Each round applies any pending heal
 * tick, shows the player's hit points and a text description of the enemy's health, then reads and
 * resolves a command; "inventory" opens a nested menu over the armor, weapon, shield and potion
 * lists. The local string action carries each round's result: "Complete" means the turn was spent,
 * which lets a living enemy act and lets the damage tick run, while "incomplete" goes straight to
 * the next round. When the enemy acts it attacks while above a quarter of its hit points, and at a
 * quarter or below it drinks a potion or uses a special move. The armor-class bonuses from Defend
 * and the defensive stance are added to both stat objects and are taken back later in the loop or
 * after it, so neither bonus remains when the method returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace TELVOVIO
{
    partial class Program
    {

        static void PlotBattle(Stats ego, BadGuyStats badGuy, List<Potion> potionBelt, List<Armor> equippableArmor, List<Weapon> equippableWeapon, List<Shield> equippableShield, bool secondQuest)
        {
            // One Random serves every roll in the battle. rand.Next(1, 21) yields 1 through 20
            // because its upper bound is exclusive, so it acts as a d20, and rand.Next(1, die + 1)
            // rolls 1 through die.
            Random rand = new Random();
            // Cleared by a win, a loss or a flee; the round in progress still finishes its
            // remaining checks before the while test ends the fight.
            bool notOver = true;
            // Tracks the +1 AC stance applied to both fighters. It picks which stance option the
            // menu offers and guards each toggle, so the bonus is never stacked or removed twice.
            bool fightingDefensively = false;
            // Set by Defend and consumed at the start of the next round, where the +5 AC is taken
            // back, so the bonus covers only the enemy turn of the round in which it was chosen.
            bool defended = false;
            // Holds the typed command and then the round's result token. After the command
            // handlers, only "Complete" or "incomplete" remain, and they decide whether the enemy
            // acts and whether the damage tick runs.
            string action;
            bool browsingInventory;
            int actionRoll = 1;
            int damage = 0;
            // The enemy's remaining share of its hit points, recomputed before each enemy turn;
            // 0.25 or less switches the enemy from plain attacks to potions or its special move.
            double healthPercentage = 1;
            // Extra difficulty for the enemy's Pogo Stick follow-up swings. It is local, so every
            // battle starts at 0, and a missed flurry swing drops it back to 0.
            int enemyFlurry = 0;
            // The en-US TextInfo title-cases inventory commands, and the potion names they are
            // matched against, so that "use light vial of corrosive" finds "Light Vial of
            // Corrosive".
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;

            // Shows the enemy's intro on a cleared screen and pauses 2.5 seconds before the first
            // round begins.
            Console.Clear();
            Console.WriteLine(badGuy.BattleIntro);
            Thread.Sleep(2500);

            while (notOver == true)
            {


                Console.WriteLine();
                Console.WriteLine();
                // HotActive counts pending heal ticks on ego, and its value band sets their size:
                // 1-2 heal 10, 3-4 heal 15, 5-6 heal 25. Values 3 and 5 are reset to 1 before the
                // decrement, so each band gives two ticks. For example, 4 heals 15 and becomes 3,
                // then heals 15 again, is set to 1 and drops to 0.
                if (ego.HotActive > 0)
                {


                    if (ego.HotActive < 3)
                    {
                        // Healing is capped at MaxHitPoints. With Max 50 and Current 45, the test
                        // 45 < 40 fails, so HP is set to 50 rather than raised to 55; a value
                        // exactly 10 below the cap also takes the else path, with the same result.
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
                    // The band checks are separate ifs, not else-ifs. A reset to 1 in this band
                    // cannot trigger the lower band again, because that check has already run this
                    // round.
                    if (ego.HotActive < 5 && ego.HotActive >= 3)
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
                        if (ego.HotActive == 3)
                        {
                            ego.HotActive = 1;
                        }
                    }
                    if (ego.HotActive < 7 && ego.HotActive >= 5)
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
                    // One decrement per round, after the heal, ends the effect when the count
                    // reaches 0.
                    ego.HotActive--;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }

                // The screen is cleared only after the heal message has been acknowledged, so the
                // healing text is read before it is wiped.
                Console.Clear();

                // Taking the Defend bonus back here, before the player chooses, means the +5
                // lasted through exactly one enemy turn. If the fight ends in that same round, the
                // check after the loop removes it instead.
                if (defended == true)
                {
                    ego.ArmorClass = ego.ArmorClass - 5;
                    defended = false;
                }

                // The enemy's status line is the string GetHealthDescription builds from its max
                // and current hit points, so the enemy's exact numbers are never printed.
                string healthStatus = GetHealthDescription(badGuy.MaxHitPoints, badGuy.CurrentHitPoints);

                Console.WriteLine("Your Hit Points: " + ego.CurrentHitPoints.ToString() + " / " + ego.MaxHitPoints.ToString());
                Console.WriteLine(badGuy.Name + "'s Status: " + healthStatus);
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine();

                Console.WriteLine("What will you do?");
                Console.WriteLine("-------------------");
                Console.WriteLine("Inventory");
                Console.WriteLine("Attack");
                Console.WriteLine("Defend");
                // Only the stance the player can switch to is listed. Typing the other one still
                // reaches the handlers below, but it fails their fightingDefensively guard.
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
                action = Console.ReadLine();
                // Lowercasing makes every main command case-insensitive. All the comparisons below
                // use lowercase literals, except inside the inventory menu, where the input is
                // title-cased again.
                action = action.ToLower();



                //START OF INVENTORY:

                if (action == "inventory")
                {
                    // The inventory is a nested menu. It exits only on Return, which leaves action
                    // "incomplete" so the round costs nothing, or on using a potion, which sets
                    // "Complete" and spends the turn; every other command loops back to the
                    // listing.
                    browsingInventory = true;
                    while (browsingInventory == true)
                    {
                        Console.WriteLine();
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();
                        Console.WriteLine("Equipment:");
                        Console.WriteLine("Weapon: " + ego.EquippedWeapon.Name);
                        Console.WriteLine("Armor: " + ego.EquippedArmor.Name);
                        // A shield named "Forearm" is shown as no shield, and the listings below
                        // skip it along with the "Unarmed" weapon, so these two entries act as
                        // empty-slot placeholders rather than items.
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

                        foreach (Armor target in equippableArmor)
                        {
                            Console.WriteLine(target.Name);
                        }

                        foreach (Weapon target in equippableWeapon)
                        {
                            if (target.Name == "Unarmed")
                            {

                            }
                            else
                            {
                                Console.WriteLine(target.Name);
                            }
                        }


                        foreach (Shield target in equippableShield)
                        {
                            if (target.Name == "Forearm")
                            {

                            }
                            else
                            {
                                Console.WriteLine(target.Name);
                            }
                        }

                        foreach (Potion target in potionBelt)
                        {
                            Console.WriteLine(target.Name);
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
                        // Title-casing turns "equip iron helm" into "Equip Iron Helm", so commands
                        // match the capitalised literals below. It also capitalises every word,
                        // "of" included. Armor, weapon and shield names are compared exactly as
                        // stored, while potion names are title-cased before they are compared.
                        action = textInfo.ToTitleCase(action);


                        // Return is the only way to leave the menu without spending the turn.
                        if (action == "Return")
                        {
                            action = "incomplete";
                            browsingInventory = false;
                        }


                        else if (action.StartsWith("Use "))
                        {

                            // The StartsWith test guarantees "Use " sits at index 0, so this
                            // strips the first four characters: "Use Greater Vial Of Corrosive"
                            // leaves "Greater Vial Of Corrosive".
                            string itemName = action.Remove(action.IndexOf("Use "), 4);
                            // Armor, weapons and shields can be named here but do nothing. Each
                            // match sets "incomplete", which skips the error message below, and
                            // the menu stays open.
                            foreach (Armor target in equippableArmor)
                            {
                                string targetName = target.Name;
                                if (itemName == targetName)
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

                            foreach (Weapon target in equippableWeapon)
                            {
                                string targetName = target.Name;
                                if (itemName == targetName)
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


                            foreach (Shield target in equippableShield)
                            {
                                string targetName = target.Name;
                                if (itemName == targetName)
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

                            // Because the input was title-cased, a stored "Vial of Corrosive" must
                            // be title-cased to "Vial Of Corrosive" before it can equal typed "use
                            // vial of corrosive".
                            foreach (Potion target in potionBelt)
                            {
                                string targetName = textInfo.ToTitleCase(target.Name);
                                if (itemName == targetName)
                                {

                                    // Using a potion spends the turn and closes the menu, so the
                                    // enemy's turn and the damage tick follow in this round.
                                    action = "Complete";
                                    browsingInventory = false;
                                    // Removing from potionBelt while iterating it works only
                                    // because the break below follows in every branch; a List<T>
                                    // enumerator throws if it advances after the list has changed.
                                    potionBelt.Remove(target);

                                    // A positive Potency marks a drinkable potion, which is handed
                                    // to DrinkSoothingPotionForEgo. Other potions are either
                                    // corrosive vials, handled here, or are passed to
                                    // ThrowPotionAtBadGuyInPlotBattle.
                                    if (target.Potency > 0)
                                    {
                                        DrinkSoothingPotionForEgo(ego, target);
                                    }

                                    else if (target.Name == "Light Vial of Corrosive" || target.Name == "Vial of Corrosive" || target.Name == "Greater Vial of Corrosive")
                                    {
                                        // The corrosive vials load ego.DotActive, which hits the
                                        // enemy at the end of each spent round: 2 gives two
                                        // 5-point ticks, 4 gives two 10-point ticks, and 6 gives
                                        // two 20-point ticks. The vial's name is compared as
                                        // stored, not title-cased.
                                        if (target.Name == "Light Vial of Corrosive")
                                        {
                                            ego.DotActive = 2;
                                        }
                                        else if (target.Name == "Vial of Corrosive")
                                        {
                                            ego.DotActive = 4;
                                        }
                                        else if (target.Name == "Greater Vial of Corrosive")
                                        {
                                            ego.DotActive = 6;
                                        }
                                        Console.WriteLine("____________________________________________________");
                                        Console.WriteLine();
                                        Console.WriteLine();
                                        Console.WriteLine("You throw the " + target.Name + " at " + badGuy.Name + " and it bursts onto his skin!");
                                        Console.WriteLine();
                                        Console.Write("Press ENTER to continue");
                                        Console.ReadLine();
                                    }


                                    else
                                    {
                                        ThrowPotionAtBadGuyInPlotBattle(badGuy, target);
                                    }
                                    break;
                                }

                            }
                            // No list matched, so action still holds the typed text. It is reset
                            // here, which keeps the menu looping and shows this message only once.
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
                            // A bare "Use" gets a prompt instead of an item search and leaves the
                            // menu open.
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
                            // A bare "Equip" prints two joke messages and leaves the equipment and
                            // the menu as they were.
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
                            // Strips the six-character "Equip " prefix. Each list is searched in
                            // turn, and a match in one does not stop the search of the next, so a
                            // name present in two lists is equipped from both.
                            string itemName = action.Remove(action.IndexOf("Equip "), 6);
                            foreach (Armor target in equippableArmor)
                            {
                                string targetName = target.Name;
                                if (itemName == targetName)
                                {
                                    // Equipping sets "incomplete": changing gear costs no turn and
                                    // the menu stays open. The break right after GetDressed ends
                                    // this loop over the same list that was passed to it.
                                    action = "incomplete";
                                    GetDressed(ego, target, equippableArmor);
                                    break;
                                }

                            }

                            foreach (Weapon target in equippableWeapon)
                            {
                                string targetName = target.Name;
                                if (itemName == targetName)
                                {
                                    action = "incomplete";
                                    // GetEquipped is given the armor and shield lists as well as
                                    // the weapon list.
                                    GetEquipped(ego, target, equippableWeapon, equippableArmor, equippableShield);
                                    break;
                                }

                            }


                            foreach (Shield target in equippableShield)
                            {
                                string targetName = target.Name;
                                if (itemName == targetName)
                                {
                                    action = "incomplete";
                                    GetStrapped(ego, target, equippableShield);
                                    break;
                                }

                            }
                            // Unlike the Use branch, this one does not reset action, so the typed
                            // text stays in action until the next read in the menu loop replaces
                            // it.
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
                            // A bare "Inspect" prints a joke line and leaves the menu open.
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
                            // Strips the eight-character "Inspect " prefix. Each match prints
                            // stats for its own type: damage reduction and crit resist for armor,
                            // damage bonus and crit multiplier for weapons, AC and crit resist for
                            // shields, and only the description for potions.
                            string itemName = action.Remove(action.IndexOf("Inspect "), 8);
                            foreach (Armor target in equippableArmor)
                            {
                                string targetName = target.Name;
                                if (itemName == targetName)
                                {
                                    action = "incomplete";
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine(target.Description);
                                    Console.WriteLine();
                                    Console.WriteLine(target.Name);
                                    Console.WriteLine("Dmg Reduction: {0}  Crit Resist: {1}", target.DamageReduction, target.CritResist);
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }

                            }

                            foreach (Weapon target in equippableWeapon)
                            {
                                string targetName = target.Name;
                                if (itemName == targetName)
                                {
                                    action = "incomplete";
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine(target.Description);
                                    Console.WriteLine();
                                    Console.WriteLine(target.Name);
                                    Console.WriteLine("Damage Bonus: {0}  Crit Multiplier: {1}", target.Damage, target.CritMultiplier);
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.WriteLine();
                                    Console.ReadLine();
                                    break;
                                }

                            }


                            foreach (Shield target in equippableShield)
                            {
                                string targetName = target.Name;
                                if (itemName == targetName)
                                {
                                    action = "incomplete";
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine(target.Description);
                                    Console.WriteLine();
                                    Console.WriteLine(target.Name);
                                    Console.WriteLine("AC: {0}  Crit Resist: {1}", target.ArmorClass, target.CritResist);
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }

                            }

                            foreach (Potion target in potionBelt)
                            {
                                string targetName = textInfo.ToTitleCase(target.Name);
                                if (itemName == targetName)
                                {
                                    action = "incomplete";
                                    Console.WriteLine();
                                    Console.WriteLine();
                                    Console.WriteLine(target.Description);
                                    Console.WriteLine();
                                    Console.Write("Press ENTER to continue");
                                    Console.ReadLine();
                                    break;
                                }

                            }
                            // Here an unknown item sets "Complete" but does not clear
                            // browsingInventory. The menu keeps looping, and the next input
                            // overwrites action.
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



                //END OF INVENTORY:




                if (action == "fight defensively" && fightingDefensively == false)
                {
                    // Entering the stance costs no turn: action becomes "incomplete", so the enemy
                    // does not attack this round. Both fighters gain 1 AC, and the guard on
                    // fightingDefensively stops that bonus from stacking.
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

                // Leaving the stance removes the same +1 from both fighters and also costs no
                // turn. Typing this while already fighting normally fails the guard and reaches
                // the fallback message.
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

                //END OF SETTING FIGHTING STANCE



                if (action == "defend")
                {
                    // Defend spends the turn, so the enemy attacks into the raised AC. With AC 12,
                    // the enemy then needs a roll of 17 or more instead of 12.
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


                // Attack, fight and kill are synonyms, and each one spends the turn.
                if (action == "attack" || action == "fight" || action == "kill")
                {
                    action = "Complete";
                    actionRoll = rand.Next(1, 21);
                    Console.WriteLine();
                    Console.WriteLine();
                    // The verb printed depends on the weapon's Class, but the hit and damage rules
                    // below are the same for every class.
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
                    // A hit needs a roll of at least enemy AC minus ToHitMod. Against AC 15 with
                    // ToHitMod 3, rolls 12 to 19 hit, 1 to 11 miss, and a natural 20 always crits
                    // regardless of AC. Damage is one DamageDie roll plus Damage, with no
                    // reduction from the enemy.
                    if (actionRoll >= (badGuy.ArmorClass - ego.ToHitMod) && actionRoll < 20)
                    {
                        // Assassin's Dagger sets the damage tick to 2 on every hit, giving two
                        // 5-point ticks. Because it sets the value rather than adding to it, a hit
                        // replaces a stronger tick already running. Pogo Stick arms a flurry of 5.
                        if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                        {
                            ego.DotActive = 2;
                        }
                        if (ego.EquippedWeapon.Name == "Pogo Stick")
                        {
                            ego.Flurry = ego.Flurry + 5;
                        }
                        damage = (rand.Next(1, ego.DamageDie + 1) + ego.Damage);
                        Console.Write("and hit for " + damage.ToString() + " damage!");
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    else if (actionRoll >= 20)
                    {
                        if (ego.EquippedWeapon.Name == "Assassin's Dagger")
                        {
                            ego.DotActive = 2;
                        }
                        if (ego.EquippedWeapon.Name == "Pogo Stick")
                        {
                            ego.Flurry = ego.Flurry + 5;
                        }
                        // Crit damage uses Math.Round's default banker's rounding. CritMultiplier
                        // 1.5 on a base of 5 with CritResist 1 gives 7.5, which rounds to 8, while
                        // 2.5 would round to 2. The enemy's CritResist scales the result, so
                        // values below 1 soften crits.
                        damage = (int)(Math.Round(ego.CritMultiplier * (rand.Next(1, ego.DamageDie + 1) + ego.Damage) * badGuy.CritResist));
                        Console.Write("and critically hit for " + damage.ToString() + " damage!");
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    else if (actionRoll < (badGuy.ArmorClass - ego.ToHitMod))
                    {
                        Console.Write("but miss!");
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }


                    // Extra swings repeat while ego.Flurry is positive. Each needs a roll of at
                    // least enemy AC + Flurry - ToHitMod, and a hit raises Flurry by 5. With AC 12
                    // and ToHitMod 2, the first extra swing needs 15 or more and the next needs
                    // 20, which only a natural 20 reaches.
                    while (ego.Flurry > 0) // Pogo stick flurry
                    {
                        actionRoll = rand.Next(1, 21);
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Your pogo stick executes a FLURRY of attacks on " + badGuy.Name + ", ");
                        Thread.Sleep(1500);
                        if (actionRoll >= (badGuy.ArmorClass + ego.Flurry - ego.ToHitMod) && actionRoll < 20)
                        {
                            ego.Flurry = ego.Flurry + 5;
                            damage = (rand.Next(1, ego.DamageDie + 1) + ego.Damage);
                            Console.Write("and hits for " + damage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (actionRoll == 20)
                        {
                            ego.Flurry = ego.Flurry + 5;
                            damage = (int)(Math.Round(ego.CritMultiplier * (rand.Next(1, ego.DamageDie + 1) + ego.Damage) * badGuy.CritResist));
                            Console.Write("and critically hits for " + damage.ToString() + " damage!");
                            badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - damage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        else if (actionRoll < (badGuy.ArmorClass + ego.Flurry - ego.ToHitMod))
                        {
                            // Zeroing Flurry on a miss is the loop's only exit, and it leaves
                            // ego.Flurry at 0 for the next attack.
                            ego.Flurry = 0;
                            Console.Write("but misses!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                    }

                }



                // Fleeing ends the fight after this round and, with action "incomplete", skips the
                // enemy turn and the damage tick; instead the enemy gets one free attack here.
                // DotActive is cleared, JustFled is set, and the player is moved to FleeLocation.
                if (action == "flee")
                {
                    action = "incomplete";
                    ego.DotActive = 0;
                    notOver = false;
                    ego.JustFled = true;
                    ego.Location = ego.FleeLocation;
                    actionRoll = rand.Next(1, 21);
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

                    // The free attack needs a roll of at least the player's AC and, unlike the
                    // enemy's normal turn, subtracts no DamageReduction. It can still drop the
                    // player to 0 or below, and the loss check later in this round reports that.
                    if (actionRoll >= ego.ArmorClass && actionRoll < 20)
                    {
                        damage = (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage);
                        Console.Write("and hits for " + damage.ToString() + " damage!");
                        ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }

                    // A natural 20 fails the first if's < 20 test and crits here instead. Ordinary
                    // hits match neither this if nor the else-if below, so they print nothing
                    // more.
                    if (actionRoll == 20)
                    {
                        damage = (int)(Math.Round(badGuy.CritMultiplier * (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist));
                        Console.Write("and critically hits for " + damage.ToString() + " damage!");
                        ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                    else if (actionRoll < ego.ArmorClass)
                    {
                        Console.Write("but misses!");
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue");
                        Console.ReadLine();
                    }
                }

                // Catches anything unmatched, such as a typo or the stance option not currently
                // offered; it costs no turn.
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

                // The enemy acts only after a spent turn and only while still alive, so a killing
                // blow ends the round without a counterattack.
                if (action == "Complete" && badGuy.CurrentHitPoints > 0)
                {
                    // The cast to double avoids integer division. With 40 max HP, 11 left gives
                    // 0.275 and the enemy attacks, while 10 left gives exactly 0.25 and it turns
                    // to a potion or its special move.
                    healthPercentage = (double)badGuy.CurrentHitPoints / badGuy.MaxHitPoints;
                    if (healthPercentage > 0.25)
                    {
                        actionRoll = rand.Next(1, 21);
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.Write(badGuy.Name + " attacks you, ");
                        Thread.Sleep(1500);
                        // A hit needs a roll of at least the player's AC and below 20. Damage is
                        // one enemy DamageDie roll plus Damage, minus the player's
                        // DamageReduction, floored at 0 so heavy armor never heals the player.
                        if (actionRoll >= ego.ArmorClass && actionRoll < 20)
                        {
                            // An enemy holding a Pogo Stick arms its flurry on any hit or crit.
                            if (badGuy.Weapon.Name == "Pogo Stick")
                            {
                                enemyFlurry = enemyFlurry + 5;
                            }
                            damage = (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) - ego.DamageReduction;
                            if (damage < 0)
                            {
                                damage = 0;
                            }
                            Console.Write("and hits for " + damage.ToString() + " damage!");
                            ego.CurrentHitPoints = ego.CurrentHitPoints - damage;

                            // With a flurry pending, a short pause replaces the ENTER prompt so
                            // the follow-up swings print in one run.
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

                        else if (actionRoll == 20)
                        {
                            if (badGuy.Weapon.Name == "Pogo Stick")
                            {
                                enemyFlurry = enemyFlurry + 5;
                            }
                            // Reduction is subtracted after rounding, so a rounded crit of 7
                            // against DamageReduction 3 deals 4.
                            damage = (int)(Math.Round(badGuy.CritMultiplier * (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                            if (damage < 0)
                            {
                                damage = 0;
                            }
                            Console.Write("and critically hits for " + damage.ToString() + " damage!");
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
                        else if (actionRoll < ego.ArmorClass)
                        {
                            Console.Write("but misses!");
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }
                        // The enemy's Pogo flurry mirrors the player's. Each further swing must
                        // beat ego AC + enemyFlurry, and a hit adds 5. This loop is entered only
                        // from this branch, so it never runs while the enemy is drinking a potion
                        // or using its special move.
                        while (enemyFlurry > 0)
                        {
                            actionRoll = rand.Next(1, 21);
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("The pogo stick executes a FLURRY of attacks, ");
                            Thread.Sleep(1500);
                            if (actionRoll >= (ego.ArmorClass + enemyFlurry) && actionRoll < 20)
                            {
                                enemyFlurry = enemyFlurry + 5;
                                damage = (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write("and hits for " + damage.ToString() + " damage!");
                                ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                Thread.Sleep(1000);
                                Console.WriteLine();
                                Console.WriteLine();
                            }
                            else if (actionRoll == 20)
                            {
                                enemyFlurry = enemyFlurry + 5;
                                damage = (int)(Math.Round(badGuy.CritMultiplier * (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write("and critically hits for " + damage.ToString() + " damage!");
                                ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                                Thread.Sleep(1000);
                                Console.WriteLine();
                                Console.WriteLine();
                            }
                            else if (actionRoll < (ego.ArmorClass + enemyFlurry))
                            {
                                // A miss zeroes enemyFlurry and ends the loop. Only this branch
                                // asks for ENTER, so a run of hits prints straight through to the
                                // miss.
                                enemyFlurry = 0;
                                Console.Write("but misses!");
                                Console.WriteLine();
                                Console.WriteLine();
                                Console.Write("Press ENTER to continue");
                                Console.ReadLine();
                            }
                        }
                    }

                    else if (healthPercentage <= 0.25 && healthPercentage > 0 && badGuy.PotionCount > 0)
                    {

                        // The count drops before the drink, so the enemy drinks at most
                        // PotionCount potions and then switches to its special move. Drinking
                        // takes the whole enemy turn.
                        badGuy.PotionCount--;
                        DrinkPotionForBadGuyInPlotBattle(badGuy, badGuy.PotionType);
                    }


                    else if (healthPercentage <= 0.25 && healthPercentage > 0)
                    {

                        // Once it is out of potions at a quarter of its HP or less, the enemy uses
                        // a move chosen by its name; an enemy with no named move makes a normal
                        // attack without a flurry.
                        actionRoll = rand.Next(1, 21);

                        if (badGuy.Name == "Jesse")
                        {
                            // The gun attack's roll is 5 lower, giving -4 to 15. It can therefore
                            // never reach 20 or crit, and it hits only when the player's AC is 15
                            // or less.
                            actionRoll = actionRoll - 5;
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
                        else
                        {
                            Console.Write(badGuy.Name + " attacks you, ");
                        }

                        Thread.Sleep(1500);
                        if (actionRoll >= ego.ArmorClass && actionRoll < 20)
                        {
                            if (badGuy.Name == "Dude on a Pogo Stick")
                            {
                                // The Pogo Stick charge doubles the base before reduction: a die
                                // roll of 3 plus Damage 2 gives 10, and DamageReduction 3 leaves
                                // 7.
                                damage = 2 * (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write(" And hits for " + damage.ToString() + " damage!");
                            }
                            else if (badGuy.Name == "Jesse")
                            {
                                // The gun deals a flat 20 to 30, ignoring the enemy's DamageDie
                                // and Damage, less the player's DamageReduction.
                                damage = rand.Next(20, 31) - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write(" And hits for " + damage.ToString() + " damage!");
                            }
                            else
                            {
                                damage = (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write("and hits for " + damage.ToString() + " damage!");
                            }
                            ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();
                        }

                        // This is a separate if, as in the flee attack: a natural 20 fails the hit
                        // branch's < 20 test and lands here. Every enemy uses the same crit
                        // formula, so the charge does not double its crits.
                        if (actionRoll == 20)
                        {
                            if (badGuy.Name == "Dude on a Pogo Stick")
                            {
                                damage = (int)(Math.Round(badGuy.CritMultiplier * (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write(" And critically hits for " + damage.ToString() + " damage!");
                            }
                            else
                            {
                                damage = (int)(Math.Round(badGuy.CritMultiplier * (rand.Next(1, badGuy.DamageDie + 1) + badGuy.Damage) * ego.CritResist)) - ego.DamageReduction;
                                if (damage < 0)
                                {
                                    damage = 0;
                                }
                                Console.Write("and critically hits for " + damage.ToString() + " damage!");
                            }
                            ego.CurrentHitPoints = ego.CurrentHitPoints - damage;
                            Console.WriteLine();
                            Console.WriteLine();
                            Console.Write("Press ENTER to continue");
                            Console.ReadLine();

                        }
                        else if (actionRoll < ego.ArmorClass)
                        {
                            // The named special moves print an intro line without a trailing
                            // comma, so their outcome text starts with a space and a capital
                            // letter.
                            if (badGuy.Name == "Dude on a Pogo Stick" || badGuy.Name == "Jesse")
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



                // The damage tick hits the enemy once per spent round, after the enemy's turn, and
                // it runs even if the player's attack already killed the enemy. Free actions and
                // fleeing skip it. It uses the same band scheme as healing: 1-2 deal 5, 3-4 deal
                // 10, 5-6 deal 20, with 3 and 5 reset to 1.
                if (ego.DotActive > 0 && action != "incomplete")
                {
                    Console.WriteLine();
                    Console.WriteLine();
                    if (ego.DotActive < 3)
                    {
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - 5;
                        Console.WriteLine("Your enemy reels in pain and takes 5 points of damage!");
                    }
                    if (ego.DotActive < 5 && ego.DotActive >= 3)
                    {
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - 10;
                        Console.WriteLine("Your enemy reels in pain and takes 10 points of damage!");
                        if (ego.DotActive == 3)
                        {
                            ego.DotActive = 1;
                        }
                    }
                    if (ego.DotActive < 7 && ego.DotActive >= 5)
                    {
                        badGuy.CurrentHitPoints = badGuy.CurrentHitPoints - 20;
                        Console.WriteLine("Your enemy reels in pain and takes 20 points of damage!");
                        if (ego.DotActive == 5)
                        {
                            ego.DotActive = 1;
                        }
                    }

                    // One decrement per spent round, so a value of 2 gives two ticks and then
                    // reaches 0.
                    ego.DotActive--;
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }


                // The enemy's death is checked before the player's. If both reach 0 in the same
                // round, both messages show. Both blocks undo the defensive-stance AC so it does
                // not carry over to later battles. A pending +5 from Defend is undone after the
                // loop.
                if (badGuy.CurrentHitPoints <= 0)
                {
                    // Zeroing DotActive leaves no damage tick pending on ego when the method
                    // returns.
                    ego.DotActive = 0;
                    notOver = false;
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

                if (ego.CurrentHitPoints <= 0)
                {
                    ego.DotActive = 0;
                    notOver = false;
                    if (fightingDefensively == true)
                    {
                        fightingDefensively = false;
                        ego.ArmorClass = ego.ArmorClass - 1;
                        badGuy.ArmorClass = badGuy.ArmorClass - 1;
                    }
                    // Only the loss path clears the screen, so the loss message stands alone while
                    // the win message follows the round's log.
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
            // Both death blocks clear fightingDefensively after undoing the stance, so this check
            // applies only when the loop ended by fleeing, and the +1 is never removed twice.
            if (fightingDefensively == true)
            {
                ego.ArmorClass = ego.ArmorClass - 1;
                badGuy.ArmorClass = badGuy.ArmorClass - 1;
            }
        }
    }
}
