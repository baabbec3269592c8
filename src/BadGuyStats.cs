/*
 * Holds one foe's fight numbers, purse, potions, gear and intro text as public fields, so any code
 * holding the object can change them. FindStoryFoe builds a new one of these for each battle from
 * its table, and RewriteBadGuy offers a fresh foe built from a full set of values.
 */
namespace TELVOVIO
{
    internal class BadGuyStats
    {
        public string Name;
        public int MaxHitPoints;
        public int CurrentHitPoints;
        public int ArmorClass;
        public double CritResist;
        public int DamageDie;
        public int Damage;
        public double CritMultiplier;
        public int BlueCrystals;
        public int PotionCount;
        public Potion PotionType;
        public Weapon Weapon;
        public Armor Armor;
        public string BattleIntro;

        public BadGuyStats(string name, int maxHitPoints, int currentHitPoints, int armorClass, double critResist, int damageDie, int damage, double critMultiplier, int blueCrystals, int potionCount, Potion potionType, Weapon weapon, Armor armor, string battleIntro)
        {
            Name = name;
            MaxHitPoints = maxHitPoints;
            // Current HP is given apart from the maximum; FindStoryFoe passes the same value for
            // both.
            CurrentHitPoints = currentHitPoints;
            ArmorClass = armorClass;
            CritResist = critResist;
            DamageDie = damageDie;
            Damage = damage;
            CritMultiplier = critMultiplier;
            BlueCrystals = blueCrystals;
            PotionCount = potionCount;
            PotionType = potionType;
            Weapon = weapon;
            Armor = armor;
            BattleIntro = battleIntro;
        }

        /// <summary>
        /// Builds and returns a new foe from the arguments alone; the object it is called on is
        /// left as it was, so the caller must keep the returned one.
        /// </summary>
        public BadGuyStats RewriteBadGuy(string name, int maxHitPoints, int currentHitPoints, int armorClass, double critResist, int damageDie, int damage, double critMultiplier, int blueCrystals, int potionCount, Potion potionType, Weapon weapon, Armor armor, string battleIntro)
        {
            return new BadGuyStats(name, maxHitPoints, currentHitPoints, armorClass, critResist, damageDie, damage, critMultiplier, blueCrystals, potionCount, potionType, weapon, armor, battleIntro);
        }
    }
}
