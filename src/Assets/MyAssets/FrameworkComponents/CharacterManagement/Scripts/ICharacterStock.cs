/*
 * Stock of character entries that can also give a character's color.
 */
using Architecture;
using UnityEngine;

namespace CharacterManagement
{
    public interface ICharacterStock<out TStockEntry> : IStockBase<TStockEntry>
    {
        Color GetColorFromCharacter(ICharacter character);
    }
}
