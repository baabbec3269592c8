/*
 * Holds a shield's name, the armor class it grants, its crit-resist factor and its description;
 * MakeHero's Forearm gives 0 AC and 1.0.
 */
namespace TELVOVIO
{
    internal class Shield
    {
        public string Name;
        public int ArmorClass;
        public double CritResist;
        public string Description;

        // vulnerable and price are read by nothing.
        public Shield(string name, int armorClass, double critResist, bool vulnerable, int price, string description)
        {
            Name = name;
            ArmorClass = armorClass;
            CritResist = critResist;
            Description = description;
        }
    }
}
