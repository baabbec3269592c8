/*
 * Settles the outcome of a fight once a round of combat is over. PlotBattleResolution first
 * removes the one-battle protection bonus. It then sends a fallen player through EgoDead, or, if
 * the enemy is down, credits its crystals and adds its weapon and armor to the player's equippable
 * lists. EgoDead resets the player: it moves them to F7, empties their crystals, gear and potions,
 * and restores their hit points. Both methods change the caller's lists and Stats object in place,
 * so those changes are still there after the fight.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace TELVOVIO
{
    partial class Program
    {
        private static void PlotBattleResolution(Stats ego, List<Armor> equippableArmor, List<Weapon> equippableWeapon, List<Shield> equippableShield, List<Potion> potionBelt, BadGuyStats badGuy, bool secondQuest)
        {
            // The protection bonus is worth one point of ArmorClass. Clearing the flag along with
            // the subtraction keeps a later call from taking the point off twice.
            if (ego.JanesProtectionActive)
            {
                ego.JanesProtectionActive = false;
                ego.ArmorClass -= 1;
            }

            // Player death is checked first, so if both sides fall, the death path runs and no
            // loot is handed out. If neither side is at zero or below, the method does nothing
            // more.
            if (ego.CurrentHitPoints <= 0)
            {
                EgoDead(ego, equippableArmor, equippableShield, equippableWeapon, potionBelt, secondQuest);
            }
            else if (badGuy.CurrentHitPoints <= 0)
            {
                ego.LastDefeated = badGuy.Name;

                Console.Clear();

                // This enemy counts as a pair, so its crystal count is doubled before it is shown
                // and credited; for example, 3 becomes 6. The doubled value is also stored back on
                // the enemy object.
                if (badGuy.Name == "Salamanca Cousin")
                {
                    badGuy.BlueCrystals *= 2;

                    // A negative count matches none of these three messages, so nothing is
                    // printed, but the addition below still applies it to the player.
                    if (badGuy.BlueCrystals == 1)
                    {
                        Console.WriteLine("Searching the grotesque carcasses, you find a single measly blue crystal; what a way to make a living!");
                    }
                    else if (badGuy.BlueCrystals > 1)
                    {
                        Console.WriteLine("Searching the grotesque carcasses, you find " + badGuy.BlueCrystals + " blue crystals, which you take.");
                    }
                    else if (badGuy.BlueCrystals == 0)
                    {
                        Console.WriteLine("Searching the grotesque carcasses, you find " + badGuy.BlueCrystals + " blue crystals. Must've been the big loser at last night's poker game.");
                    }
                }
                else
                {
                    // Same three messages as above, but for a single carcass.
                    if (badGuy.BlueCrystals == 1)
                    {
                        Console.WriteLine("Searching the grotesque carcass, you find a single measly blue crystal; what a way to make a living!");
                    }
                    else if (badGuy.BlueCrystals > 1)
                    {
                        Console.WriteLine("Searching the grotesque carcass, you find " + badGuy.BlueCrystals + " blue crystals, which you take.");
                    }
                    else if (badGuy.BlueCrystals == 0)
                    {
                        Console.WriteLine("Searching the grotesque carcass, you find " + badGuy.BlueCrystals + " blue crystals. Must've been the big loser at last night's poker game.");
                    }
                }

                // Credits the player with the count as it now stands, which is already doubled in
                // the pair case.
                ego.BlueCrystals += badGuy.BlueCrystals;
                // Pauses three seconds so the crystal message can be read before the loot text
                // appears.
                Thread.Sleep(3000);

                // For the pair, each of the enemy's items is added twice, one copy for each
                // cousin, whatever their names are.
                if (badGuy.Name == "Salamanca Cousin")
                {
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("And the enemies left some presents!");
                    Console.WriteLine();
                    Console.WriteLine("The " + badGuy.Weapon.Name + " and " + badGuy.Armor.Name + " that each has look useful. You take them.");

                    equippableWeapon.Add(badGuy.Weapon);
                    equippableArmor.Add(badGuy.Armor);
                    equippableWeapon.Add(badGuy.Weapon);
                    equippableArmor.Add(badGuy.Armor);
                }
                else if (badGuy.Weapon.Name == null && badGuy.Armor.Name != null)
                {
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("And the enemy left a present!");
                    Console.WriteLine();
                    Console.WriteLine("The " + badGuy.Armor.Name + " looks useful. You take it.");

                    equippableArmor.Add(badGuy.Armor);
                }
                else if (badGuy.Weapon.Name != null && badGuy.Armor.Name == null)
                {
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("And the enemy left a present!");
                    Console.WriteLine();
                    Console.WriteLine("The " + badGuy.Weapon.Name + " looks useful. You take it.");

                    equippableWeapon.Add(badGuy.Weapon);
                }
                else if (badGuy.Weapon.Name != null && badGuy.Armor.Name != null)
                {
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("And the enemy left some presents!");
                    Console.WriteLine();
                    Console.WriteLine("The " + badGuy.Weapon.Name + " and " + badGuy.Armor.Name + " look useful. You take them.");

                    equippableWeapon.Add(badGuy.Weapon);
                    equippableArmor.Add(badGuy.Armor);
                }

                // Waits for ENTER and clears the screen before control goes back to the caller.
                Console.WriteLine();
                Console.Write("Press ENTER to continue");
                Console.ReadLine();
                Console.Clear();
            }
        }

        /// <summary>
        /// Handles player death by taking everything the player carries and reviving them at full
        /// health. The parameter order differs from the caller's (shield before weapon), and the
        /// call above matches it.
        /// </summary>
        private static void EgoDead(Stats ego, List<Armor> equippableArmor, List<Shield> equippableShield, List<Weapon> equippableWeapon, List<Potion> potionBelt, bool secondQuest)
        {
            // These default items are built fresh on every death.
            Armor rags = new Armor("Rags", 0, 0.95, statsOnly: false, 0, "These are your clothes, but with a fancier name.");
            Shield forearm = new Shield("Forearm", 0, 1, vulnerable: true, 0, "'Tis nothing but spun sugar and bootblack.");
            Weapon unarmed = new Weapon("Unarmed", 0, 1, 0, oneHanded: true, magic: false, 0, "Fists of fury.", "SlashBash");
            // The mace is used only on the second quest.
            Weapon mace = new Weapon("Mace", 8, 5, 0, oneHanded: true, magic: false, 0, "Any girl in this environment needs to carry a mace!", "SlashBash");

            Console.Clear();

            // The player respawns at F7 and loses every crystal.
            ego.Location = "F7";
            ego.BlueCrystals = 0;
            // The defaults go into the lists just before GetStripped runs, and the lists are
            // emptied right after it, so these entries exist only for that call.
            equippableArmor.Add(rags);
            equippableShield.Add(forearm);
            equippableWeapon.Add(unarmed);
            GetStripped(ego, rags, unarmed, forearm, equippableArmor, equippableWeapon, equippableShield);
            // Every armor, shield, weapon and potion the player owned is lost here.
            equippableArmor.Clear();
            equippableShield.Clear();
            equippableWeapon.Clear();
            potionBelt.Clear();

            // On the second quest the mace is the one weapon left in the list, which matches the
            // dialogue below.
            if (secondQuest == true)
            {
                equippableWeapon.Add(mace);
            }

            // The player is fully healed before the wake-up scene.
            ego.CurrentHitPoints = ego.MaxHitPoints;
            Console.WriteLine("You awaken on something hard. Not cold, though, as you'd expect from the dungeon floor.");
            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();
            // The second quest changes how the player is addressed in the dialogue.
            if (secondQuest == true)
            {
                Console.WriteLine("\"Hey, lady. I found you laying out there a little beat up. I brought you back here and let you rest up on my plank.\"");
            }
            else
            {
                Console.WriteLine("\"Hey, man. I found you laying out there a little beat up. I brought you back here and let you rest up on my plank.\"");
            }
            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();
            if (secondQuest == true)
            {
                Console.WriteLine("\"And, uh, don't worry about paying me. Looks like they took everything except your mace; those manly men must assume its only a chick thing. Just think of it as my investing in your health so you can come back and pay in the future.\"");
            }
            else
            {
                Console.WriteLine("\"And, uh, don't worry about paying me. Looks like they took your stuff. Just think of it as my investing in your health so you can come back and pay in the future.\"");
            }
            Console.WriteLine();
            Console.WriteLine();
            // After this last prompt, control returns with the player reset.
            Console.WriteLine("Yep. Everything's gone.");
            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }
    }
}
