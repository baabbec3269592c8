/*
 * Manages the player's gear and potions on a shared Stats object, and prints the discovered map.
 * Each equip routine updates stat totals by subtracting the old item's bonus and adding the new
 * one's. It then returns the old item to the matching equippable list and takes the new item out
 * of it. "Forearm" and "Unarmed" stand for an empty shield or weapon slot and are kept out of
 * those lists. The Fireman's Axe also carries a DamageDie +2 / ArmorClass -2 effect, which is
 * removed before a weapon leaves and added after it arrives.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace TELVOVIO
{
    partial class Program
    {
        /// <summary>
        /// Prints rows 0 to 20 and columns 0 to 18, one row per line, so the array must be at least
        /// 21 by 19 or indexing throws; null cells concatenate as empty text.
        /// </summary>
        static void GetMap(string[,] discoveredMap)
        {
            for (int row = 0; row <= 20; row++)
            {
                Console.WriteLine(discoveredMap[row, 0] + discoveredMap[row, 1] + discoveredMap[row, 2] +
                                  discoveredMap[row, 3] + discoveredMap[row, 4] + discoveredMap[row, 5] +
                                  discoveredMap[row, 6] + discoveredMap[row, 7] + discoveredMap[row, 8] +
                                  discoveredMap[row, 9] + discoveredMap[row, 10] + discoveredMap[row, 11] +
                                  discoveredMap[row, 12] + discoveredMap[row, 13] + discoveredMap[row, 14] +
                                  discoveredMap[row, 15] + discoveredMap[row, 16] + discoveredMap[row, 17] +
                                  discoveredMap[row, 18]);
            }
        }

        static void GetDressed(Stats ego, Armor newArmor, List<Armor> equippableArmor)
        {
            // Items are compared by Name, so a different armour object with the same name counts
            // as already worn and nothing changes.
            if (ego.EquippedArmor.Name != newArmor.Name)
            {
                // Delta update: with DamageReduction 5, old armour giving 2 and new armour giving
                // 3, the total becomes 5 - 2 + 3 = 6.
                ego.DamageReduction = ego.DamageReduction - ego.EquippedArmor.DamageReduction + newArmor.DamageReduction;
                ego.CritResist = ego.CritResist - ego.EquippedArmor.CritResist + newArmor.CritResist;

                Console.WriteLine("____________________________________________________");
                Console.WriteLine();
                Console.WriteLine();

                // The old armour goes back into the list before the slot changes, and the new
                // armour is then taken out, so the list holds what can be put on but is not worn.
                equippableArmor.Add(ego.EquippedArmor);
                ego.EquippedArmor = newArmor;
                equippableArmor.Remove(ego.EquippedArmor);

                Console.WriteLine("You equip the " + newArmor.Name + ".");
                Console.WriteLine();

                Console.Write("Press ENTER to continue");
                Console.ReadLine();
            }
            else
            {
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine("You're already wearing " + newArmor.Name + ", silly.");
                Console.WriteLine();
                Thread.Sleep(1500);
            }
        }

        static void GetEquipped(Stats ego, Weapon newWeapon, List<Weapon> equippableWeapon, List<Armor> equippableArmor,
            List<Shield> equippableShield)
        {
            // Built fresh on each call to serve as the empty shield slot when a two-handed weapon
            // forces the shield off.
            Shield forearm = new Shield("Forearm", 0, 1.0, true, 0, "'Tis nothing but spun sugar and bootblack.");

            if (ego.EquippedWeapon.Name != newWeapon.Name)
            {
                // The axe's effect is reversed before the new weapon's stats are applied;
                // otherwise it would stay after switching away from the axe.
                if (ego.EquippedWeapon.Name == "Fireman's Axe")
                {
                    ego.DamageDie = ego.DamageDie - 2;
                    ego.ArmorClass = ego.ArmorClass + 2;
                }

                // Same subtract-old, add-new pattern as armour, applied to hit, damage and crit
                // multiplier.
                ego.ToHitMod = ego.ToHitMod - ego.EquippedWeapon.ToHitMod + newWeapon.ToHitMod;
                ego.Damage = ego.Damage - ego.EquippedWeapon.Damage + newWeapon.Damage;
                ego.CritMultiplier = ego.CritMultiplier - ego.EquippedWeapon.CritMultiplier + newWeapon.CritMultiplier;

                Console.WriteLine("____________________________________________________");
                Console.WriteLine();
                Console.WriteLine();

                equippableWeapon.Add(ego.EquippedWeapon);

                // The "Unarmed" placeholder was just added back and is removed again, so bare
                // hands never show up as an equippable choice.
                if (ego.EquippedWeapon.Name == "Unarmed")
                {
                    equippableWeapon.Remove(ego.EquippedWeapon);
                }

                ego.EquippedWeapon = newWeapon;
                equippableWeapon.Remove(ego.EquippedWeapon);

                Console.WriteLine("You equip the " + newWeapon.Name + ".");
                Console.WriteLine();

                // Checked after the swap, so the bonus follows the weapon now held.
                if (newWeapon.Name == "Fireman's Axe")
                {
                    ego.DamageDie = ego.DamageDie + 2;
                    ego.ArmorClass = ego.ArmorClass - 2;
                }

                // A two-handed weapon cannot share the hands with a real shield; an empty Forearm
                // slot needs no change.
                if (newWeapon.OneHanded == false && ego.EquippedShield.Name != "Forearm")
                {
                    Console.WriteLine("But you cannot use your " + ego.EquippedShield.Name +
                                      " at the same time. You remove it.");
                    Console.WriteLine();

                    // Passes the current armour and the weapon just equipped so that only the
                    // shield slot really changes. This runs after the axe bonus has already been
                    // applied; GetStripped takes it off and puts it back, so the axe keeps it.
                    GetStripped(ego, ego.EquippedArmor, ego.EquippedWeapon, forearm, equippableArmor, equippableWeapon,
                        equippableShield);
                }

                Console.Write("Press ENTER to continue");
                Console.ReadLine();
            }
            else
            {
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine("You're already using the " + newWeapon.Name + ", silly.");
                Console.WriteLine();
                Thread.Sleep(1500);
            }
        }

        static void GetStrapped(Stats ego, Shield newShield, List<Shield> equippableShield)
        {
            // As with armour, sameness is judged by Name.
            if (ego.EquippedShield.Name != newShield.Name)
            {
                // Holding a two-handed weapon blocks any shield; the stats and the list stay as
                // they are and only a message is shown.
                if (ego.EquippedWeapon.OneHanded == false)
                {
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine();

                    Console.WriteLine("You can't use the " + newShield.Name + " while holding the " +
                                      ego.EquippedWeapon.Name + ".");
                    Console.WriteLine();

                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }
                else
                {
                    // Example: ArmorClass 14 with an old shield giving 1 and a new one giving 2
                    // becomes 14 - 1 + 2 = 15.
                    ego.ArmorClass = ego.ArmorClass - ego.EquippedShield.ArmorClass + newShield.ArmorClass;
                    ego.CritResist = ego.CritResist - ego.EquippedShield.CritResist + newShield.CritResist;

                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine();

                    equippableShield.Add(ego.EquippedShield);

                    // Leaving the empty Forearm slot does not put "Forearm" into the shield list.
                    if (ego.EquippedShield.Name == "Forearm")
                    {
                        equippableShield.Remove(ego.EquippedShield);
                    }

                    ego.EquippedShield = newShield;
                    equippableShield.Remove(ego.EquippedShield);

                    Console.WriteLine("You equip the " + newShield.Name + ".");
                    Console.WriteLine();

                    Console.Write("Press ENTER to continue");
                    Console.ReadLine();
                }
            }
            else
            {
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine("You're already wearing the " + newShield.Name + ", silly.");
                Console.WriteLine();
                Thread.Sleep(1500);
            }
        }

        /// <summary>
        /// Replaces armour, weapon and shield in one pass, with no output or pause. Passing the
        /// item already worn for a slot leaves that slot's stats unchanged, because the delta is
        /// zero and the item is added to its list and then removed again.
        /// </summary>
        static void GetStripped(Stats ego, Armor newArmor, Weapon newWeapon, Shield newShield, List<Armor> equippableArmor,
            List<Weapon> equippableWeapon, List<Shield> equippableShield)
        {
            // The axe bonus must come off before the weapon changes, because after the swap this
            // check would see the new weapon. It is added again below when newWeapon is the axe.
            if (ego.EquippedWeapon.Name == "Fireman's Axe")
            {
                ego.DamageDie = ego.DamageDie - 2;
                ego.ArmorClass = ego.ArmorClass + 2;
            }

            // Armour is handled first; its fields do not overlap the weapon's.
            ego.DamageReduction = ego.DamageReduction - ego.EquippedArmor.DamageReduction + newArmor.DamageReduction;
            ego.CritResist = ego.CritResist - ego.EquippedArmor.CritResist + newArmor.CritResist;

            equippableArmor.Add(ego.EquippedArmor);
            ego.EquippedArmor = newArmor;
            equippableArmor.Remove(ego.EquippedArmor);

            // This reads EquippedWeapon before it is replaced, so the old weapon's bonuses are the
            // ones subtracted.
            ego.ToHitMod = ego.ToHitMod - ego.EquippedWeapon.ToHitMod + newWeapon.ToHitMod;
            ego.Damage = ego.Damage - ego.EquippedWeapon.Damage + newWeapon.Damage;
            ego.CritMultiplier = ego.CritMultiplier - ego.EquippedWeapon.CritMultiplier + newWeapon.CritMultiplier;

            equippableWeapon.Add(ego.EquippedWeapon);

            if (ego.EquippedWeapon.Name == "Unarmed")
            {
                equippableWeapon.Remove(ego.EquippedWeapon);
            }

            ego.EquippedWeapon = newWeapon;
            equippableWeapon.Remove(ego.EquippedWeapon);

            // Re-applied only after the new weapon is in place, pairing with the removal at the
            // top.
            if (newWeapon.Name == "Fireman's Axe")
            {
                ego.DamageDie = ego.DamageDie + 2;
                ego.ArmorClass = ego.ArmorClass - 2;
            }

            // ArmorClass here already includes any axe penalty applied just above; the shield's
            // share is adjusted on top of it.
            ego.ArmorClass = ego.ArmorClass - ego.EquippedShield.ArmorClass + newShield.ArmorClass;
            ego.CritResist = ego.CritResist - ego.EquippedShield.CritResist + newShield.CritResist;

            equippableShield.Add(ego.EquippedShield);

            // Mirrors the weapon case: the Forearm placeholder is not kept as a choice.
            if (ego.EquippedShield.Name == "Forearm")
            {
                equippableShield.Remove(ego.EquippedShield);
            }

            ego.EquippedShield = newShield;
            equippableShield.Remove(ego.EquippedShield);
        }

        /// <summary>
        /// Removes the potion from the belt before applying it, whatever its effect turns out to
        /// be.
        /// </summary>
        static void GetDrunk(List<Potion> potionBelt, Stats ego, Potion potion)
        {
            potionBelt.Remove(potion);

            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            // Only these named potions are tripled; for example a Potency of 4 becomes 12, and a
            // corrosive vial at -2 becomes -6.
            if (potion.Name == "Light Soothing Potion" || potion.Name == "Soothing Potion" ||
                potion.Name == "Greater Soothing Potion" || potion.Name == "Light Vial of Corrosive" ||
                potion.Name == "Vial of Corrosive" || potion.Name == "Greater Vial of Corrosive")
            {
                potion.Potency = potion.Potency * 3;
            }

            if (potion.Potency > 0)
            {
                // Heals by the full amount only if that stays below max. Example: max 20 and
                // potency 5; at 10 HP the check 10 < 15 holds and HP becomes 15. At 15 HP it fails
                // and HP is set to 20.
                if (ego.CurrentHitPoints < ego.MaxHitPoints - potion.Potency)
                {
                    ego.CurrentHitPoints = ego.CurrentHitPoints + potion.Potency;
                    Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency + " HP!");
                }
                else
                {
                    ego.CurrentHitPoints = ego.MaxHitPoints;
                    Console.WriteLine("You drink the " + potion.Name + ". Your HP are maxed out!");
                }
            }

            // Negative potency lowers HP with no floor applied here; a potency of exactly 0 prints
            // no drink message at all.
            if (potion.Potency < 0)
            {
                ego.CurrentHitPoints = ego.CurrentHitPoints + potion.Potency;
                Console.WriteLine("You drink the " + potion.Name + ". You lose " + (-potion.Potency) + " HP!");
            }

            Console.WriteLine();

            // Waits for ENTER so the result stays on screen before play resumes.
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }
    }
}
