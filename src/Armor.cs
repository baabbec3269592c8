/*
 * Plain holder for a piece of armor: its name, damage reduction, crit-resist factor and
 * description, all public fields the constructor sets.
 */
namespace TELVOVIO
{
    internal class Armor
    {
        public string Name;
        public int DamageReduction;
        public double CritResist;
        public string Description;

        // statsOnly and price are read by nothing.
        public Armor(string name, int damageReduction, double critResist, bool statsOnly, int price, string description)
        {
            Name = name;
            DamageReduction = damageReduction;
            CritResist = critResist;
            Description = description;
        }
    }
}
