namespace TELVOVIO
{
    // A struct, so two items with the same name and description are equal: the fight club asks
    // undroppables.Contains with a key it has just made itself.
    internal struct Item
    {
        public string Name;
        public string Description;

        public Item(string name, string description)
        {
            Name = name;
            Description = description;
        }
    }
}
