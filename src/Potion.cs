/*
 * Plain holder for a potion: its name, its Potency number and its description text.
 */
namespace TELVOVIO
{
    internal class Potion
    {
        public string Name;
        public int Potency;
        public string Description;

        public Potion(string name, int potency, string description)
        {
            Name = name;
            Potency = potency;
            Description = description;
        }
    }
}
