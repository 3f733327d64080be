/*
 * A character stock asset, creatable from the asset menu, whose entries hold each character's
 * name, description, aliases and color. Callers look up a character's color through it, and
 * entries serve as ICharacter values themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Architecture;
using UnityEngine;

namespace CharacterManagement
{
    [Serializable]
    [CreateAssetMenu(fileName = "CharacterStock", menuName = "SO/Stock/CharacterStock")]
    public class CharacterStock<T> : StockBase<T>, ICharacterStock<T> where T : CharacterStockEntry
    {
        public Color GetColorFromCharacter(ICharacter character)
        {
            // Matches by reference, so only a stock entry itself is found. Actors and other
            // ICharacter objects get white.
            CharacterStockEntry foundCharacterStockEntry =
                Entries.FirstOrDefault(e => (ICharacter) e == character);

            if (foundCharacterStockEntry == null)
            {
                return Color.white;
            }
            
            return foundCharacterStockEntry.GetColor();
        }
    }

    [Serializable]
    public class CharacterStockEntry : StockEntryBase, ICharacter
    {
        public string Name;
        [TextArea(3, 10)] public string Description;
        /// <summary>
        /// Matched case-insensitively by BaseCharacterManager lookups.
        /// </summary>
        public List<string> aliases;
        public Color color;
        
        public string GetName()
        {
            return Name;
        }

        public string GetDescription()
        {
            return Description;
        }

        public List<string> GetAliases()
        {
            return aliases;
        }
        
        public Color GetColor()
        {
            return color;
        }
    }
}
