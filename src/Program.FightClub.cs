/*
 * Picks a fight-club opponent from the player's rank and defeat flags, fights it through
 * RunBattle, and then settles rank, blue crystals and hit points by how the battle ended. Each
 * branch builds the opponent by passing a shared placeholder through RewriteBadGuy. Modes 1 and 2
 * can then raise its stats by how far the rank is above the chosen opponent's threshold. Mode 2
 * halves the rank only while it chooses, and mode 3 turns the rank into the multiplier passed on
 * as mode. The mode that reaches RunBattle also multiplies the crystals paid out on a win.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace TELVOVIO
{
    partial class Program
    {

        /// <summary>
        /// Changes ego directly: FightClubRank, BlueCrystals, CurrentHitPoints, ArmorClass,
        /// LastDefeated and the JustFled and JanesProtectionActive flags. The belt and the three
        /// equipment lists are only passed on to RunBattle, and undroppables is only searched for
        /// the key.
        /// </summary>
        static void FightClubBattleGenerator(int mode, Stats ego, List<Potion> potionBelt, List<Armor> equippableArmor, List<Weapon> equippableWeapon, List<Shield> equippableShield, List<Item> undroppables, bool secondQuest)
        {
            // One generator per call draws every purse below. Next(30, 51) gives 30 to 50
            // inclusive and Next(11) gives 0 to 10.
            Random purseRng = new Random();

            // These empty placeholders fill the weapon and armor slots of opponents who fight
            // bare-handed or unarmored.
            Weapon noWeapon = new Weapon(null, 0, 0, 0, true, false, 0, "'Tis nothing but spun sugar and bootblack.", "SlashBash");
            Armor noArmor = new Armor(null, 0, 0, false, 0, "'Tis nothing but spun sugar and bootblack.");

            // Opponents get one of these three as their potion type. The heal amounts are only in
            // the description text and are not used here.
            Potion potionLightHeal = new Potion("Light Healing Potion", 10, "This potion will recover 20 HP.");
            Potion potionHeal = new Potion("Healing Potion", 20, "This potion will recover 30 HP.");
            Potion potionHealGreater = new Potion("Greater Healing Potion", 50, "This potion will recover 50 HP.");

            // The fight-club opponents carry these weapons. The pogo stick's extra-attack rule is
            // only described in its text.
            Weapon pointyStick = new Weapon("Pointy Stick", 4, 2, 0, true, false, 10, "Brilliant use of \"force over surface area\" wouldn't you say?", "Piercing");
            Weapon huntingKnife = new Weapon("Hunting Knife", 4, 3, 0, true, false, 50, "THAT'S a knife.", "Piercing");
            Weapon pogoStick = new Weapon("Pogo Stick", 4, 2, 0, false, false, 700, "Wielding this contraption like a lance/bazooka, each successful hit leads to an additional attack -- albeit at a -5 penalty.", "Polearm");

            // Leather armor is shared by the Guard, the Cousin and the Dude.
            Armor leatherArmor = new Armor("Leather Armor", 1, 0.85, false, 70, "Provides a bit of protection, but still no match for a good stabbing.");

            // The key is built here only to test membership in undroppables. List.Contains uses
            // Item's equality, so a match depends on how Item compares a new instance with the one
            // the player holds.
            Item heisenbergsKey = new Item("Heisenberg's Key", "A key found in the Fortress that (hopefully) will free you and everyone else.");

            // Every branch below replaces this blank opponent through RewriteBadGuy, using the
            // argument order name, max HP, current HP, armor class, crit resist, damage die,
            // damage, crit multiplier, blue crystals, potion count, potion type, weapon, armor,
            // intro. If mode is not 1, 2 or 3, none of the branches replaces it.
            BadGuyStats antagonist = new BadGuyStats(null, 0, 0, 0, 0, 0, 0, 0, 0, 0, potionLightHeal, noWeapon, noArmor, null);

            // Holds how many ranks the player is above the chosen opponent's threshold. It stays 0
            // for the child fallback and in mode 3, so those fights get no stat bonus.
            int bonusEnemyRank = 0;

            if (mode == 1) // just one bad guy
            {
                // The chain runs from the highest threshold down, and only the first match is
                // used. Apart from the Narrator, each opponent also needs its defeated flag. If a
                // flag is missing, a lower opponent is chosen instead, with a larger bonus. For
                // example, rank 14 with the Dude not yet beaten but the Cousin beaten gives the
                // Cousin with a bonus of 6.
                if (ego.FightClubRank >= 20)
                {
                    antagonist = antagonist.RewriteBadGuy("Narrator", 300, 300, 5, 1, 10, 10, 2.5, 0, 0, potionHealGreater, noWeapon, noArmor, "Everyone falls silent and backs away.");
                    bonusEnemyRank = ego.FightClubRank - 20;
                }

                else if (undroppables.Contains(heisenbergsKey) && ego.FightClubRank >= 18)
                {
                    // Heisenberg is the only opponent gated by an item rather than a defeated
                    // flag. He carries a fixed purse of 5000 crystals, which the bonus tiers can
                    // double.
                    antagonist = antagonist.RewriteBadGuy("Heisenberg", 175, 175, 2, 0.75, 8, 4, 2, 5000, 2, potionHealGreater, noWeapon, noArmor, "The crowd suddenly hushes and begins to part, revealing Heisenberg standing in the back. He growls, \"I am the one who knocks.\"");
                    bonusEnemyRank = ego.FightClubRank - 18;
                }

                else if (ego.JesseDefeated && ego.FightClubRank >= 15)
                {
                    antagonist = antagonist.RewriteBadGuy("Jesse", 150, 150, 4, 0.85, 8, 3, 3, 500, 2, potionHeal, noWeapon, noArmor, "Jesse steps forward from the back of the crowd and brandishes an axe menacingly!");
                    bonusEnemyRank = ego.FightClubRank - 15;
                }

                else if (ego.DudeOnAPogoStickDefeated && ego.FightClubRank >= 12)
                {
                    // This is the only opponent that gets a greater healing potion and a weapon
                    // apart from the Narrator's bare hands. Its purse is drawn from 30 to 50.
                    antagonist = antagonist.RewriteBadGuy("Dude on a Pogo Stick", 125, 125, 5, 0.8, 6, 6, 2, purseRng.Next(30, 51), 1, potionHealGreater, pogoStick, leatherArmor, "A Dude on a Pogo Stick bounces through the crowd and bounces at you furiously!");
                    bonusEnemyRank = ego.FightClubRank - 12;
                }

                else if (ego.SalamancaCousinDefeated && ego.FightClubRank >= 8)
                {
                    antagonist = antagonist.RewriteBadGuy("Salamanca Cousin", 60, 60, 2, 0.85, 8, 6, 2, purseRng.Next(40, 61), 1, potionHeal, huntingKnife, leatherArmor, "A Salamanca Cousin steps out of the crowd, and comes at you with a knife!");
                    bonusEnemyRank = ego.FightClubRank - 8;
                }

                else if (ego.SalamancaGuardDefeated && ego.FightClubRank >= 4)
                {
                    antagonist = antagonist.RewriteBadGuy("Salamanca Guard", 50, 50, 2, 0.85, 8, 4, 3, purseRng.Next(10, 26), 1, potionLightHeal, huntingKnife, leatherArmor, "A Salamanca Guard steps out of the crowd, and comes at you with a knife!");
                    bonusEnemyRank = ego.FightClubRank - 4;
                }
                else if (ego.TheCreeperInTheDarkDefeated && ego.FightClubRank >= 1)
                {
                    // This is the lowest real opponent, reachable from rank 1. Its purse is 0 to
                    // 10, so a win can pay nothing.
                    antagonist = antagonist.RewriteBadGuy("The Creeper in the Dark", 20, 20, 0, 0.95, 6, 2, 2, purseRng.Next(11), 0, potionLightHeal, pointyStick, noArmor, "From the back of the crowd emerges a creeper in the dark. He begins closing in with a weapon pointed at you.");
                    bonusEnemyRank = ego.FightClubRank - 1;
                }

                else
                {
                    // Reached when no flagged opponent fits the rank. At rank 0 the child is
                    // offered without any rank change.
                    if (ego.FightClubRank == 0) // first person you fight
                    {
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine(); Console.WriteLine();
                        Console.WriteLine("\"Hmm. Your rank isn't too hot. This small, sickly child will do nicely.\"");
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue"); Console.ReadLine();
                        antagonist = antagonist.RewriteBadGuy("A small, sickly child", 2, 2, 0, 1.5, 2, 0, 0.9, 1, 0, potionLightHeal, noWeapon, noArmor, "A small, sickly child limps over and assumes a fighting stance!");
                    }
                    else if (ego.SalamancaGuardDefeated)
                    {
                        if (ego.FightClubRank > 1)
                        {
                            // The rank drops by one but never below 1, so a player at rank 1 keeps
                            // it. This runs before the fight and adds to any loss or flee penalty
                            // applied after it.
                            ego.FightClubRank--;
                        }
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine(); Console.WriteLine();
                        Console.WriteLine("\"Hmm no one is available at your low rank. This small, sickly child will do nicely.\"");
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue"); Console.ReadLine();
                        antagonist = antagonist.RewriteBadGuy("A small, sickly child", 2, 2, 0, 1.5, 2, 0, 0.9, 1, 0, potionLightHeal, noWeapon, noArmor, "A small, sickly child limps over and assumes a fighting stance!");
                    }
                    else // punish player for wasting your time!
                    {
                        if (ego.FightClubRank > 1)
                        {
                            ego.FightClubRank--;
                        }
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine(); Console.WriteLine();
                        Console.WriteLine("\"You've never fought anyone before, have you? This small, sickly child will do nicely.\"");
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue"); Console.ReadLine();
                        antagonist = antagonist.RewriteBadGuy("A small, sickly child", 2, 2, 0, 1.5, 2, 0, 0.9, 1, 0, potionLightHeal, noWeapon, noArmor, "A small, sickly child limps over and assumes a fighting stance!");
                    }
                }

                // The tiers add to the chosen opponent's stats but never to its hit points. Above
                // 5, every combat stat improves and the purse is doubled. For example, a Guard at
                // rank 10 has a bonus of 6 and gets armor 4, crit resist 0.75, die 10, damage 6,
                // crit multiplier 4, potions 3.
                if (bonusEnemyRank > 5)
                {
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass + 2, antagonist.CritResist - 0.1, antagonist.DamageDie + 2, antagonist.Damage + 2, antagonist.CritMultiplier + 1, antagonist.BlueCrystals * 2, antagonist.PotionCount + 2, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks TOUGH!");
                }
                else if (bonusEnemyRank == 5)
                {
                    // Gets the same armor, damage, purse and potion increases as the top tier, but
                    // keeps crit resist and crit multiplier unchanged.
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass + 2, antagonist.CritResist, antagonist.DamageDie + 2, antagonist.Damage + 2, antagonist.CritMultiplier, antagonist.BlueCrystals * 2, antagonist.PotionCount + 2, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks rather tough!");
                }
                else if (bonusEnemyRank == 4)
                {
                    // Only the purse doubles at this tier. Combat stats and potions are not
                    // changed, so tier 3 makes a harder fight than tier 4.
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass, antagonist.CritResist, antagonist.DamageDie, antagonist.Damage, antagonist.CritMultiplier, antagonist.BlueCrystals * 2, antagonist.PotionCount, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks pretty tough!");
                }
                else if (bonusEnemyRank == 3)
                {
                    // The damage die goes up by 2 and crit resist drops by 0.05, with one more
                    // armor, damage and potion. The purse is not doubled.
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass + 1, antagonist.CritResist - 0.05, antagonist.DamageDie + 2, antagonist.Damage + 1, antagonist.CritMultiplier, antagonist.BlueCrystals, antagonist.PotionCount + 1, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks kinda tough.");
                }
                else if (bonusEnemyRank == 2)
                {
                    // Armor and damage each go up by one and one potion is added. The die, crits
                    // and purse are unchanged.
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass + 1, antagonist.CritResist, antagonist.DamageDie, antagonist.Damage + 1, antagonist.CritMultiplier, antagonist.BlueCrystals, antagonist.PotionCount + 1, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks a bit rough.");
                }
                else if (bonusEnemyRank == 1)
                {
                    // The only change is one extra potion, which the intro text announces.
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass, antagonist.CritResist, antagonist.DamageDie, antagonist.Damage, antagonist.CritMultiplier, antagonist.BlueCrystals, antagonist.PotionCount + 1, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he... well he's got an extra potion! Punk!");
                }
            } // end 1 bad guy

            // Runs the same ladder as mode 1, with a few different numbers: Jesse has 3 potions,
            // the Cousin has a crit multiplier of 3 and a 30 to 50 purse, and the Guard has 2
            // healing potions. The pair is one RewriteBadGuy opponent, and mode 2 doubles its
            // purse on a win.
            if (mode == 2) // two bad guys
            {
                // The halved rank only chooses the pair, and integer division rounds down. The
                // halved-off part is given back after the choice, so 7 chooses as 3 and is 7 again
                // before the fight and the win or loss adjustment.
                int halvedOff = ego.FightClubRank - ego.FightClubRank / 2;
                // For example, rank 1 gives a halvedOff of 1 and chooses as rank 0, so it gets the
                // sickly child rather than the Creeper. To face the Narrator the real rank must be
                // at least 40.
                ego.FightClubRank = ego.FightClubRank - halvedOff;

                // These thresholds and the bonus below are computed from the halved rank. At real
                // rank 17 with the Guard flag, for example, the choice is made at 8, so the
                // Guard's bonus comes from 8 − 4 = 4, not from 17 − 4.
                if (ego.FightClubRank >= 20)
                {
                    antagonist = antagonist.RewriteBadGuy("Narrator", 300, 300, 5, 1, 10, 10, 2.5, 0, 0, potionHealGreater, noWeapon, noArmor, "Everyone falls silent and backs away.");
                    bonusEnemyRank = ego.FightClubRank - 20;
                }

                else if (undroppables.Contains(heisenbergsKey) && ego.FightClubRank >= 18)
                {
                    antagonist = antagonist.RewriteBadGuy("Heisenberg", 175, 175, 2, 0.75, 8, 4, 2, 5000, 2, potionHealGreater, noWeapon, noArmor, "The crowd suddenly hushes and begins to part, revealing Heisenberg standing in the back. He growls, \"I am the one who knocks.\"");
                    bonusEnemyRank = ego.FightClubRank - 18;
                }

                else if (ego.JesseDefeated && ego.FightClubRank >= 15)
                {
                    antagonist = antagonist.RewriteBadGuy("Jesse", 150, 150, 4, 0.85, 8, 3, 3, 500, 3, potionHeal, noWeapon, noArmor, "Jesse steps forward from the back of the crowd and brandishes an axe menacingly!");
                    bonusEnemyRank = ego.FightClubRank - 15;
                }

                else if (ego.DudeOnAPogoStickDefeated && ego.FightClubRank >= 12)
                {
                    antagonist = antagonist.RewriteBadGuy("Dude on a Pogo Stick", 125, 125, 5, 0.8, 6, 6, 2, purseRng.Next(30, 51), 1, potionHealGreater, pogoStick, leatherArmor, "A Dude on a Pogo Stick bounces through the crowd and bounces at you furiously!");
                    bonusEnemyRank = ego.FightClubRank - 12;
                }

                else if (ego.SalamancaCousinDefeated && ego.FightClubRank >= 8)
                {
                    antagonist = antagonist.RewriteBadGuy("Salamanca Cousin", 60, 60, 2, 0.85, 8, 6, 3, purseRng.Next(30, 51), 1, potionHeal, huntingKnife, leatherArmor, "A Salamanca Cousin steps out of the crowd, and comes at you with a knife!");
                    bonusEnemyRank = ego.FightClubRank - 8;
                }

                else if (ego.SalamancaGuardDefeated && ego.FightClubRank >= 4)
                {
                    antagonist = antagonist.RewriteBadGuy("Salamanca Guard", 50, 50, 2, 0.85, 8, 4, 3, purseRng.Next(10, 26), 2, potionHeal, huntingKnife, leatherArmor, "Two Salamanca Guards step out of the crowd, and come at you with knifes!");
                    bonusEnemyRank = ego.FightClubRank - 4;
                }

                else if (ego.TheCreeperInTheDarkDefeated && ego.FightClubRank >= 1)
                {
                    antagonist = antagonist.RewriteBadGuy("The Creeper in the Dark", 20, 20, 0, 0.95, 6, 2, 2, purseRng.Next(11), 0, potionLightHeal, pointyStick, noArmor, "From the back of the crowd emerges two creepers in the dark. They begin closing in with weapons pointed at you.");
                    bonusEnemyRank = ego.FightClubRank - 1;
                }

                else
                {
                    if (ego.FightClubRank == 0) // first person you fight
                    {
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine(); Console.WriteLine();
                        Console.WriteLine("\"Hmm. Your rank isn't too hot. These small, sickly children will do nicely.\"");
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue"); Console.ReadLine();
                        antagonist = antagonist.RewriteBadGuy("A small, sickly child", 2, 2, 0, 1.5, 2, 0, 0.9, 1, 0, potionLightHeal, noWeapon, noArmor, "A pair of small, sickly children limp over and assume fighting stances!");
                    }
                    else if (ego.SalamancaGuardDefeated)
                    {
                        if (ego.FightClubRank > 1)
                        {
                            ego.FightClubRank--;
                        }
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine(); Console.WriteLine();
                        Console.WriteLine("\"Hmm no one is available at your low rank. These small, sickly children will do nicely.\"");
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue"); Console.ReadLine();
                        // This one intro describes a single child, while the other two fallbacks
                        // in this mode describe a pair.
                        antagonist = antagonist.RewriteBadGuy("A small, sickly child", 2, 2, 0, 1.5, 2, 0, 0.9, 1, 0, potionLightHeal, noWeapon, noArmor, "A small, sickly child limps over and assumes a fighting stance!");
                    }
                    else // punish player for wasting your time!
                    {
                        if (ego.FightClubRank > 1)
                        {
                            ego.FightClubRank--;
                        }
                        Console.WriteLine("____________________________________________________");
                        Console.WriteLine(); Console.WriteLine();
                        Console.WriteLine("\"You've never fought anyone before, have you? These small, sickly children will do nicely.\"");
                        Console.WriteLine();
                        Console.Write("Press ENTER to continue"); Console.ReadLine();
                        antagonist = antagonist.RewriteBadGuy("A small, sickly child", 2, 2, 0, 1.5, 2, 0, 0.9, 1, 0, potionLightHeal, noWeapon, noArmor, "A pair of small, sickly children limp over and assume fighting stances!");
                    }
                }

                // The bonus tiers are the same as in mode 1, applied to the bonus taken from the
                // halved rank.
                if (bonusEnemyRank > 5)
                {
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass + 2, antagonist.CritResist - 0.1, antagonist.DamageDie + 2, antagonist.Damage + 2, antagonist.CritMultiplier + 1, antagonist.BlueCrystals * 2, antagonist.PotionCount + 2, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks TOUGH!");
                }
                else if (bonusEnemyRank == 5)
                {
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass + 2, antagonist.CritResist, antagonist.DamageDie + 2, antagonist.Damage + 2, antagonist.CritMultiplier, antagonist.BlueCrystals * 2, antagonist.PotionCount + 2, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks rather tough!");
                }
                else if (bonusEnemyRank == 4)
                {
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass, antagonist.CritResist, antagonist.DamageDie, antagonist.Damage, antagonist.CritMultiplier, antagonist.BlueCrystals * 2, antagonist.PotionCount, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks pretty tough!");
                }
                else if (bonusEnemyRank == 3)
                {
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass + 1, antagonist.CritResist - 0.05, antagonist.DamageDie + 2, antagonist.Damage + 1, antagonist.CritMultiplier, antagonist.BlueCrystals, antagonist.PotionCount + 1, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks kinda tough.");
                }
                else if (bonusEnemyRank == 2)
                {
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass + 1, antagonist.CritResist, antagonist.DamageDie, antagonist.Damage + 1, antagonist.CritMultiplier, antagonist.BlueCrystals, antagonist.PotionCount + 1, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he looks a bit rough.");
                }
                else if (bonusEnemyRank == 1)
                {
                    antagonist = antagonist.RewriteBadGuy(antagonist.Name, antagonist.MaxHitPoints, antagonist.CurrentHitPoints, antagonist.ArmorClass, antagonist.CritResist, antagonist.DamageDie, antagonist.Damage, antagonist.CritMultiplier, antagonist.BlueCrystals, antagonist.PotionCount + 1, antagonist.PotionType, antagonist.Weapon, antagonist.Armor, antagonist.BattleIntro + " And he... well he's got an extra potion! Punk!");
                }
                // Adding the saved amount back also keeps any fallback decrement made while
                // halved. For example, rank 7 falls to 3, is decremented to 2 without flags, and
                // comes back as 6.
                ego.FightClubRank = ego.FightClubRank + halvedOff;
            } // end 2 bad guys

            // This mode has no bonus tiers. The stronger battle comes from the rank itself being
            // passed to RunBattle as mode and used to multiply the purse.
            if (mode == 3) // targeted summoning spell
            {
                // At rank 0 the child is offered with no penalty, and mode later falls back to 1.
                if (ego.FightClubRank == 0) // no wizard cantrips for you!
                {
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine(); Console.WriteLine();
                    Console.WriteLine("\"Hmm. Your rank isn't too hot. This small, sickly child will do nicely.\"");
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue"); Console.ReadLine();
                    antagonist = antagonist.RewriteBadGuy("A small, sickly child", 2, 2, 0, 1.5, 2, 0, 0.9, 1, 0, potionLightHeal, noWeapon, noArmor, "A small, sickly child limps over and assumes a fighting stance!");
                }
                else if (ego.FightClubRank == 1 && ego.TheCreeperInTheDarkDefeated) // going to fight the same guy you just did
                {
                    // At rank 1 the multiplier will be 1, so a single Creeper is fought and its
                    // purse is not multiplied.
                    antagonist = antagonist.RewriteBadGuy("The Creeper in the Dark", 20, 20, 0, 0.95, 6, 2, 2, purseRng.Next(11), 0, potionLightHeal, pointyStick, noArmor, "SO MANY - wait there's just one. A creeper in the Dark emerges and engages.");
                }
                else if (ego.FightClubRank > 1 && ego.TheCreeperInTheDarkDefeated)
                {
                    // Above rank 1 the same Creeper is fought, but mode becomes the rank. For
                    // example, rank 6 with a purse of 7 pays 42 on a win.
                    antagonist = antagonist.RewriteBadGuy("The Creeper in the Dark", 20, 20, 0, 0.95, 6, 2, 2, purseRng.Next(11), 0, potionLightHeal, pointyStick, noArmor, "From somewhere - somehow - many creepers in the dark emerge. They begin closing in with weapons pointed at you. One engages, and the rest throw air punches and kick menacingly!");
                }
                else // not their first time no mini creeper for you! Or haven't defeated the creeper yet!
                {
                    // Without the Creeper flag, the rank drops by one, down to a floor of 1,
                    // before it becomes the multiplier. Rank 6 therefore fights the child with
                    // mode 5.
                    if (ego.FightClubRank > 1)
                    {
                        ego.FightClubRank--;
                    }
                    Console.WriteLine("____________________________________________________");
                    Console.WriteLine(); Console.WriteLine();
                    Console.WriteLine("\"You've never fought anyone before, have you? This small, sickly child will do nicely.\"");
                    Console.WriteLine();
                    Console.Write("Press ENTER to continue"); Console.ReadLine();
                    antagonist = antagonist.RewriteBadGuy("A small, sickly child", 2, 2, 0, 1.5, 2, 0, 0.9, 1, 0, potionLightHeal, noWeapon, noArmor, "A small, sickly child limps over and assumes a fighting stance!");
                }

                // Mode is overwritten here, so the value passed to RunBattle and the payout
                // multiplier below is the rank after any decrement above, and never 0.
                if (ego.FightClubRank > 0)
                {
                    mode = ego.FightClubRank;
                }
                else
                {
                    mode = 1;
                }
            } // end targeted summoning spell

            // The player fights the opponent chosen above. The outcome is read afterwards from the
            // hit points of both sides and from ego.JustFled.
            RunBattle(ego, antagonist, potionBelt, mode, equippableArmor, equippableWeapon, equippableShield);

            // When the flag is still set after the battle, one point of armor class is taken off
            // and the flag is cleared. This happens before the outcome checks, so it applies
            // whatever the result.
            if (ego.JanesProtectionActive) // if the jane's protection spell is still active
            {
                ego.JanesProtectionActive = false;
                ego.ArmorClass -= 1;
            }

            // The outcome checks run in this order: a player at 0 or below counts as a loss even
            // if the opponent also reached 0. If no branch matches, rank and crystals stay as they
            // are.
            if (ego.CurrentHitPoints <= 0)
            {
                Console.Clear();
                if (ego.FightClubRank > 0)
                {
                    ego.FightClubRank--;
                }
                // Losing takes every crystal and leaves the player at exactly 1 HP, so the game
                // continues instead of ending.
                ego.BlueCrystals = 0;
                ego.CurrentHitPoints = 1;
                Thread.Sleep(2000);
                Console.WriteLine("You awaken on the cold floor. Your eyes open to a set of gorgeously sculpted abs leaning over you.");
                Console.WriteLine();
                Console.Write("Press ENTER to continue"); Console.ReadLine();
                Console.WriteLine("____________________________________________________");
                Console.WriteLine(); Console.WriteLine();
                Console.WriteLine("\"Well, he sure did you in, bud. Don't be ashamed -- this is why we're here. We all win and we all lose.\"");
                Console.WriteLine();
                Console.Write("Press ENTER to continue"); Console.ReadLine();
                Console.WriteLine("____________________________________________________");
                Console.WriteLine(); Console.WriteLine();
                Console.WriteLine("\"I see the look of the tiger in your eye. I understand, but you're in no shape to fight. Just come back another time.\"");
                Console.WriteLine();
                Console.Write("Press ENTER to continue"); Console.ReadLine();
            }
            else if (antagonist.CurrentHitPoints <= 0)
            {
                // The rank rises by exactly one whatever the mode. The purse is multiplied by
                // mode, so it is doubled in mode 2 and multiplied by the rank in mode 3.
                ego.FightClubRank++;
                antagonist.BlueCrystals = antagonist.BlueCrystals * mode;
                // The defeated opponent is recorded by name only, so every variant of an opponent
                // records the same name.
                ego.LastDefeated = antagonist.Name;
                Console.Clear();

                // Only the wording changes with mode, singular against plural. A negative crystal
                // count would print nothing here, though it would still be added below.
                if (mode > 1)
                {
                    if (antagonist.BlueCrystals == 1)
                    {
                        Console.WriteLine("You search the pockets... but only find a single measly blue crystal; what a way to make a living!");
                    }
                    else if (antagonist.BlueCrystals > 1)
                    {
                        Console.WriteLine("Searching your opponents, you find " + antagonist.BlueCrystals.ToString() + " blue crystals, which you take.");
                    }
                    else if (antagonist.BlueCrystals == 0)
                    {
                        Console.WriteLine("Searching your opponents, you find " + antagonist.BlueCrystals.ToString() + " blue crystals. Must've been the big loser at last night's poker game.");
                    }
                }
                else
                {
                    if (antagonist.BlueCrystals == 1)
                    {
                        Console.WriteLine("You search the pockets... but only find a single measly blue crystal; what a way to make a living!");
                    }
                    else if (antagonist.BlueCrystals > 1)
                    {
                        Console.WriteLine("Searching your opponent, you find " + antagonist.BlueCrystals.ToString() + " blue crystals, which you take.");
                    }
                    else if (antagonist.BlueCrystals == 0)
                    {
                        Console.WriteLine("Searching your opponent, you find " + antagonist.BlueCrystals.ToString() + " blue crystals. Must've been the big loser at last night's poker game.");
                    }
                }

                // The purse is added after being multiplied, so the amount printed is the amount
                // gained.
                ego.BlueCrystals = ego.BlueCrystals + antagonist.BlueCrystals;
                Console.WriteLine();
                Console.WriteLine();
                Console.Write("Press ENTER to continue"); Console.ReadLine();
                Console.Clear();

            }
            else if (ego.JustFled)
            {
                Console.Clear();
                // JustFled is cleared here so that the next battle does not see a flight from this
                // one.
                ego.JustFled = false;
                if (ego.FightClubRank > 0)
                {
                    ego.FightClubRank--;
                }
                // Integer division halves the crystals and rounds down, so 7 becomes 3 and 1
                // becomes 0. The rank loss has the same floor of 0 as a defeat, but unlike a
                // defeat the player's hit points are not reset.
                ego.BlueCrystals = ego.BlueCrystals / 2;
                Thread.Sleep(2000);
                Console.WriteLine("You hand over half your blue crystals to your victor's waiting hand.");
                Console.WriteLine();
                Console.Write("Press ENTER to continue"); Console.ReadLine();
                Console.WriteLine("____________________________________________________");
                Console.WriteLine(); Console.WriteLine();
                Console.WriteLine("\"No shame, bud; better part of valor, and all that. Use what you got left to buy some potions then earn that cash back.\"");
                Console.WriteLine();
                Console.Write("Press ENTER to continue"); Console.ReadLine();
            }
        }
    }
}
