/*
 * Holds all of the hero's state in public fields, shared by reference between the loop in Main and
 * the fight and encounter methods it calls: hit points, combat numbers, equipped gear, crystals,
 * the current and flee rooms, and the flags that mark foes as beaten.
 */
namespace TELVOVIO
{
    // The hero. Main sets every field at the start.
    internal class Stats
    {
        public int CurrentHitPoints;
        public int MaxHitPoints;
        public int ArmorClass;
        public int DamageReduction;
        public int DamageDie;
        public int Damage;
        public int ToHitMod;
        public int BlueCrystals;
        public int FightClubRank;
        public int Flurry;
        public int HotActive;
        public int DotActive;
        public double CritResist;
        public double CritMultiplier;
        public Weapon EquippedWeapon;
        public Armor EquippedArmor;
        public Shield EquippedShield;
        public string Location;
        public string FleeLocation;
        /// <summary>
        /// Name of the last foe a fight saw fall; Main turns it into one of the flags below after
        /// each command.
        /// </summary>
        public string LastDefeated;
        public bool JustFled;
        public bool JanesProtectionActive;
        public bool TheCreeperInTheDarkDefeated;
        public bool SalamancaGuardDefeated;
        public bool SalamancaCousinDefeated;
        public bool FredDefeated;
        public bool DudeOnAPogoStickDefeated;
        public bool JesseDefeated;
    }
}
