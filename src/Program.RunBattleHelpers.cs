/*
 * Battle helpers that turn a hit-point ratio into status text and apply potions to a combatant.
 * Drinking heals the drinker but never above its maximum, while throwing adds the potion's potency
 * to the target unchecked. Every potion method changes CurrentHitPoints on the object passed in,
 * prints a result and then waits for ENTER before returning.
 */
using System;

namespace TELVOVIO
{
    internal partial class Program
    {
        /// <summary>
        /// Ratio bands, with 40 max HP as an example: 40 gives Uninjured, 30 (0.75) gives Healthy,
        /// 20 (0.5) gives Injured, 8 (0.2) gives Bloodied, 7 (0.175) gives Critical, and 1 (0.025)
        /// gives Practically dead.
        /// </summary>
        internal static string GetHealthStatus(int max, int current)
        {
            //Maximum value of 1.0 = uninjured.
            double healthPercentage = (double)current / max;

            //Inject some personality with flavor text based on hp remaining.
            string stateOfHealth = "Uninjured";
            if (healthPercentage == 1.0) { stateOfHealth = "Uninjured"; }
            // These are separate ifs rather than else-ifs, but the bands do not overlap, so at
            // most one of them assigns.
            if (healthPercentage >= 0.75 && healthPercentage != 1.0) { stateOfHealth = "Healthy";  }
            if (healthPercentage >= 0.5 && healthPercentage < 0.75) { stateOfHealth = "Injured";  }
            if (healthPercentage >= 0.2 && healthPercentage < 0.5)  { stateOfHealth = "Bloodied"; }
            if (healthPercentage >= 0.05 && healthPercentage < 0.2) { stateOfHealth = "Critical";  }
            // A ratio of zero or below lands here too.
            if (healthPercentage < 0.05 ) { stateOfHealth = "Practically dead";  }

            return stateOfHealth;
        }

        /// <summary>
        /// Any potion name other than the three soothing ones leaves HotActive as it was.
        /// </summary>
        internal static void DrinkPotion(Stats ego, Potion potion)
        {
            Console.Clear();

            //Some potions have additional properties.
            if (potion.Name == "Light Soothing Potion") { ego.HotActive = 2; }
            else if (potion.Name == "Soothing Potion") { ego.HotActive = 4; }
            else if (potion.Name == "Greater Soothing Potion") { ego.HotActive = 6; }

            // The comparison is strict. With max 50 and potency 20, a current of 25 becomes 45. A
            // current of exactly 30 takes the capped branch, which also lands on 50 but prints the
            // maxed-out message.
            if (ego.CurrentHitPoints < (ego.MaxHitPoints - potion.Potency))
            {
                ego.CurrentHitPoints += potion.Potency;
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

        internal static void MonsterDrinkPotion(BadGuyStats imbiber, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            // This uses <=, unlike DrinkPotion, so an exact fit prints the regain message.
            if (imbiber.CurrentHitPoints <= (imbiber.MaxHitPoints - potion.Potency))
            {
                imbiber.CurrentHitPoints += potion.Potency;

                // An imbiber named "Ego" gets the player's wording; any other name gets the same
                // line in both branches.
                if (imbiber.Name == "Ego")
                {
                    Console.WriteLine("You drink the " + potion.Name + ". You regain " + potion.Potency.ToString() + " HP!");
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

        internal static void ThrowPotion(BadGuyStats badGuy, Potion potion)
        {
            Console.WriteLine("____________________________________________________");
            Console.WriteLine();
            Console.WriteLine();

            // The printed damage is the negated potency, so a potency of -10 prints "10 damage"
            // and lowers HP by 10.
            Console.WriteLine("You throw the " + potion.Name + " and cause " + (potion.Potency*-1).ToString() + " damage!");
            badGuy.CurrentHitPoints += potion.Potency;

            Console.WriteLine();
            Console.Write("Press ENTER to continue");
            Console.ReadLine();
        }

    }
}
