/*
 * Applies potion effects to combatants in console battles and turns a hit-point ratio into a
 * health label. Drinking methods raise CurrentHitPoints by the potion's Potency but never past
 * MaxHitPoints. Throwing methods add Potency to a foe's hit points with no bound. The soothing
 * variants also set Ego's HotActive from the potion's exact name. Each action prints its message,
 * then blocks on a line of console input so the player can read it before the battle goes on; the
 * Plot, Heisen and Ganon variants repeat the base methods step for step.
 */
using System;

namespace TELVOVIO {
    internal partial class Program {
        /// <summary>
        /// Heals the imbiber by Potency, capped at MaxHitPoints. The message is in second person
        /// when Name is exactly "Ego" (a case-sensitive comparison) and in third person for any
        /// other name.
        /// </summary>
        internal static void DrinkPotionForBadGuy(BadGuyStats imbiber, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            // Taking the add branch only when current <= max - potency keeps the sum at or below
            // max. With max 50 and potency 10, current 40 takes the add and ends at 50. Current 45
            // would reach 55, so the else branch sets 50 instead.
            if (!(imbiber.CurrentHitPoints > imbiber.MaxHitPoints - potion.Potency)) {
                imbiber.CurrentHitPoints += potion.Potency;
                if (imbiber.Name == "Ego") {
                    Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency + " HP!");
                }
                else {
                    Console.WriteLine(imbiber.Name + " drinks a " + potion.Name + ", and suddenly looks healthier!");
                }
            }
            else {
                // The imbiber ends at full HP, and the message does not say how much was actually
                // gained.
                imbiber.CurrentHitPoints = imbiber.MaxHitPoints;
                if (imbiber.Name == "Ego") {
                    Console.WriteLine("You drink the " + potion.Name + ". Your HP are maxed out!");
                }
                else {
                    Console.WriteLine(imbiber.Name + " drinks a " + potion.Name + ", and suddenly looks healthier!");
                }
            }

            // ReadLine blocks until ENTER and discards what was typed, so the output stays on
            // screen until the player moves on.
            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }

        /// <summary>
        /// Adds Potency to the target's hit points with no floor at zero, so HP can go negative.
        /// GetHealthDescription reports such a value as "Practically dead".
        /// </summary>
        internal static void ThrowPotionAtBadGuy(BadGuyStats badGuy, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            // The printed damage is the negated Potency, while the same Potency is added to HP. A
            // Potency of -8 prints "cause 8 damage" and lowers HP by 8.
            Console.WriteLine("You throw the " + potion.Name + " and cause " + (potion.Potency * -1) + " damage!");
            badGuy.CurrentHitPoints += (potion.Potency);

            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }

        /// <summary>
        /// Maps current/max to one of six labels by fixed bands: exactly 1 is Uninjured, [0.75, 1)
        /// is Healthy, [0.5, 0.75) is Injured, [0.2, 0.5) is Bloodied, [0.05, 0.2) is Critical, and
        /// anything below 0.05 is Practically dead.
        /// </summary>
        internal static string GetHealthDescription(int max, int current)
        {
            // The cast to double comes before the division; integer division would give 0 for any
            // current below max and put every wounded combatant in the lowest band. With max 0,
            // the result is NaN for current 0 and an infinity for any other current.
            var percentage = (double)current / max;
            // "Uninjured" is also what is returned when no band matches. That covers a ratio above
            // 1 and NaN.
            var stateOfHealth = "Uninjured";

            if (percentage == 1)
            {
                stateOfHealth = "Uninjured";
            }

            // This band has no upper limit. A ratio above 1, such as 60 of 50 (1.2), and positive
            // infinity are therefore labelled "Healthy".
            if ((percentage >= 0.75) && (percentage != 1))
            {
                stateOfHealth = "Healthy";
            }

            // The checks are separate ifs rather than else-if, but the bands do not overlap, so at
            // most one of them assigns a label. Example: max 40 and current 20 give 0.5, which
            // matches only this band and yields "Injured".
            if ((percentage >= 0.50) && (percentage < 0.75))
            {
                stateOfHealth = "Injured";
            }

            if ((percentage >= 0.20) && (percentage < 0.50))
            {
                stateOfHealth = "Bloodied";
            }

            // Example: max 40 and current 3 give 0.075, which is "Critical". Current 1 gives
            // 0.025, which falls through to the last band.
            if ((percentage >= 0.05) && (percentage < 0.20))
            {
                stateOfHealth = "Critical";
            }

            // 0 HP and below land in this band too.
            if (percentage < 0.05)
            {
                stateOfHealth = "Practically dead";
            }
            return stateOfHealth;
        }

        /// <summary>
        /// Sets Ego's HotActive from the potion's exact name (2, 4 or 6 for the three soothing
        /// grades), then heals by Potency capped at MaxHitPoints. Any other name leaves HotActive
        /// as it was, and the heal still applies. The console is cleared first instead of printing
        /// the separator line that the other actions use.
        /// </summary>
        internal static void DrinkSoothingPotionForEgo(Stats ego, Potion potion)
        {
            Console.Clear();
            if (potion.Name == "Light Soothing Potion")
            {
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

            // The strict < differs from the !(>) test in the bad-guy version. When current equals
            // max - potency, the else branch sets max, which is the same value the add would give.
            if (ego.CurrentHitPoints < ego.MaxHitPoints - potion.Potency)
                {
                    ego.CurrentHitPoints += potion.Potency;
                    Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency + " HP!");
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

        /// <summary>
        /// Same steps and messages as DrinkPotionForBadGuy, including the "Ego" name check and the
        /// cap at MaxHitPoints.
        /// </summary>
        internal static void DrinkPotionForBadGuyInPlotBattle(BadGuyStats imbiber, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            if (!(imbiber.CurrentHitPoints > imbiber.MaxHitPoints - potion.Potency))
            {
                imbiber.CurrentHitPoints += potion.Potency;
                if (imbiber.Name == "Ego")
                {
                    Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency + " HP!");
                }
                else
                {
                    Console.WriteLine(imbiber.Name + " drinks a " + potion.Name + ", and suddenly looks healthier!");
                }
            }
            else
            {
                imbiber.CurrentHitPoints = imbiber.MaxHitPoints;
                if (imbiber.Name == "Ego")
                {
                    Console.WriteLine("You drink the " + potion.Name + ". Your HP are maxed out!");
                }
                else
                {
                    Console.WriteLine(imbiber.Name + " drinks a " + potion.Name + ", and suddenly looks healthier!");
                }
            }

            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }

        /// <summary>
        /// Same as ThrowPotionAtBadGuy: HP changes by Potency with no lower bound, and the printed
        /// damage is Potency negated.
        /// </summary>
        internal static void ThrowPotionAtBadGuyInPlotBattle(BadGuyStats badGuy, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("You throw the " + potion.Name + " and cause " + (potion.Potency * -1) + " damage!");
            badGuy.CurrentHitPoints += (potion.Potency);

            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }

        /// <summary>
        /// Same bands and fallback as GetHealthDescription. NaN from 0/0 matches no band and stays
        /// "Uninjured".
        /// </summary>
        internal static string GetHealthDescriptionInHeisenBattle(int max, int current)
        {
            var percentage = (double)current / max;
            var stateOfHealth = "Uninjured";

            if (percentage == 1)
            {
                stateOfHealth = "Uninjured";
            }

            if ((percentage >= 0.75) && (percentage != 1))
            {
                stateOfHealth = "Healthy";
            }

            if ((percentage >= 0.50) && (percentage < 0.75))
            {
                stateOfHealth = "Injured";
            }

            if ((percentage >= 0.20) && (percentage < 0.50))
            {
                stateOfHealth = "Bloodied";
            }

            if ((percentage >= 0.05) && (percentage < 0.20))
            {
                stateOfHealth = "Critical";
            }

            if (percentage < 0.05)
            {
                stateOfHealth = "Practically dead";
            }
            return stateOfHealth;
        }

        /// <summary>
        /// Same as DrinkSoothingPotionForEgo: HotActive comes from the exact potion name, followed
        /// by a heal capped at MaxHitPoints.
        /// </summary>
        internal static void DrinkSoothingPotionForEgoInHeisenBattle(Stats ego, Potion potion)
        {
            Console.Clear();
            if (potion.Name == "Light Soothing Potion")
            {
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

            if (ego.CurrentHitPoints < ego.MaxHitPoints - potion.Potency)
            {
                ego.CurrentHitPoints += potion.Potency;
                Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency + " HP!");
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

        /// <summary>
        /// Same as DrinkPotionForBadGuy: a heal capped at MaxHitPoints, with second-person messages
        /// only for the name "Ego".
        /// </summary>
        internal static void DrinkPotionForBadGuyInHeisenBattle(BadGuyStats imbiber, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            if (!(imbiber.CurrentHitPoints > imbiber.MaxHitPoints - potion.Potency))
            {
                imbiber.CurrentHitPoints += potion.Potency;
                if (imbiber.Name == "Ego")
                {
                    Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency + " HP!");
                }
                else
                {
                    Console.WriteLine(imbiber.Name + " drinks a " + potion.Name + ", and suddenly looks healthier!");
                }
            }
            else
            {
                imbiber.CurrentHitPoints = imbiber.MaxHitPoints;
                if (imbiber.Name == "Ego")
                {
                    Console.WriteLine("You drink the " + potion.Name + ". Your HP are maxed out!");
                }
                else
                {
                    Console.WriteLine(imbiber.Name + " drinks a " + potion.Name + ", and suddenly looks healthier!");
                }
            }


            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }

        /// <summary>
        /// Same as ThrowPotionAtBadGuy. A Potency of -5 prints 5 damage and subtracts 5 from HP,
        /// which can drop below zero.
        /// </summary>
        internal static void ThrowPotionAtBadGuyInHeisenBattle(BadGuyStats badGuy, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("You throw the " + potion.Name + " and cause " + (potion.Potency * -1) + " damage!");
            badGuy.CurrentHitPoints += (potion.Potency);

            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }

        /// <summary>
        /// Same band table as GetHealthDescription. A ratio of exactly 0.05, such as 1 of 20, is
        /// "Critical" rather than "Practically dead" because that band's lower bound is inclusive.
        /// </summary>
        internal static string GetHealthDescriptionInGanonBattle(int max, int current)
        {
            var percentage = (double)current / max;
            var stateOfHealth = "Uninjured";

            if (percentage == 1)
            {
                stateOfHealth = "Uninjured";
            }

            if ((percentage >= 0.75) && (percentage != 1))
            {
                stateOfHealth = "Healthy";
            }

            if ((percentage >= 0.50) && (percentage < 0.75))
            {
                stateOfHealth = "Injured";
            }

            if ((percentage >= 0.20) && (percentage < 0.50))
            {
                stateOfHealth = "Bloodied";
            }

            if ((percentage >= 0.05) && (percentage < 0.20))
            {
                stateOfHealth = "Critical";
            }

            if (percentage < 0.05)
            {
                stateOfHealth = "Practically dead";
            }
            return stateOfHealth;
        }

        /// <summary>
        /// Same as DrinkSoothingPotionForEgo. Names other than the three soothing grades leave
        /// HotActive unchanged.
        /// </summary>
        internal static void DrinkSoothingPotionForEgoInGanonBattle(Stats ego, Potion potion)
        {
            Console.Clear();
            if (potion.Name == "Light Soothing Potion")
            {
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

            if (ego.CurrentHitPoints < ego.MaxHitPoints - potion.Potency)
            {
                ego.CurrentHitPoints += potion.Potency;
                Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency + " HP!");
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

        /// <summary>
        /// Same as DrinkPotionForBadGuy. With max 30, potency 12 and current 20, the test 20 &gt;
        /// 18 holds, so HP is set to 30 rather than 32.
        /// </summary>
        internal static void DrinkPotionForBadGuyInGanonBattle(BadGuyStats imbiber, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            if (!(imbiber.CurrentHitPoints > imbiber.MaxHitPoints - potion.Potency))
            {
                imbiber.CurrentHitPoints += potion.Potency;
                if (imbiber.Name == "Ego")
                {
                    Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency + " HP!");
                }
                else
                {
                    Console.WriteLine(imbiber.Name + " drinks a " + potion.Name + ", and suddenly looks healthier!");
                }
            }
            else
            {
                imbiber.CurrentHitPoints = imbiber.MaxHitPoints;
                if (imbiber.Name == "Ego")
                {
                    Console.WriteLine("You drink the " + potion.Name + ". Your HP are maxed out!");
                }
                else
                {
                    Console.WriteLine(imbiber.Name + " drinks a " + potion.Name + ", and suddenly looks healthier!");
                }
            }

            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }

        /// <summary>
        /// Same as ThrowPotionAtBadGuy. The target's HP is changed in place on the passed
        /// BadGuyStats, and the method waits for ENTER before returning.
        /// </summary>
        internal static void ThrowPotionAtBadGuyInGanonBattle(BadGuyStats badGuy, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            Console.WriteLine("You throw the " + potion.Name + " and cause " + (potion.Potency * -1) + " damage!");
            badGuy.CurrentHitPoints += (potion.Potency);

            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }

        /// <summary>
        /// The d20 and the die for damage that RandomEncounterGenerator hands on to RunCombat.
        /// </summary>
        private struct Dice {
            public Random TwentySidedDie;
            public Random DamageDice;
        }
    }
}
