/*
 * A character built from a name alone, outside the stock. Every instance reports ID "-1" and no
 * aliases, so ID comparisons treat any two as the same character.
 */
using System.Collections.Generic;

namespace CharacterManagement
{
    public class CustomCharacterInstance : ICharacter
    {
        private readonly string _name;

        public CustomCharacterInstance(string Name)
        {
            _name = Name;
        }
        
        public string GetID()
        {
            return "-1";
        }

        public string GetName()
        {
            return _name;
        }

        public List<string> GetAliases()
        {
            return new List<string>();
        }
    }
}
