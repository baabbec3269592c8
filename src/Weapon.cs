namespace TELVOVIO
{
    internal class Weapon
    {
        public string Name;
        public int Damage;
        public double CritMultiplier;
        public int ToHitMod;
        public bool OneHanded;
        public string Description;
        public string Class;

        // oneHanded is true for fists, knife and mace, false for the club and the pogo stick.
        // magic and price are read by nothing.
        public Weapon(string name, int damage, double critMultiplier, int toHitMod, bool oneHanded, bool magic, int price, string description, string weaponClass)
        {
            Name = name;
            Damage = damage;
            CritMultiplier = critMultiplier;
            ToHitMod = toHitMod;
            OneHanded = oneHanded;
            Description = description;
            Class = weaponClass;
        }
    }
}
