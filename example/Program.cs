using System;
using System.Collections.Generic;
using System.Linq;
using CharacterManagement;
using Coffee.UIEffects;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Starts the character module as Unity and Zenject would: makes the scene, injects, runs frames,
    /// then plays one short scene through ICharacterManager.
    /// </summary>
    public static class Program
    {
        public const string LayerTag = "CharacterLayer";

        public static void Main()
        {
            VNCharacterManager manager = BuildScene(out CharacterLayer layer);
            ICharacterManager characterManager = manager;

            Play("Alice enters by name", () => characterManager.EnterCharacter("Alice", layer), characterManager);
            Play("Bob enters by alias", () => characterManager.EnterCharacter("bobby", layer), characterManager);
            Play("Drake enters by ID, onto the place tagged " + LayerTag,
                () => characterManager.EnterCharacter("chr_drake", LayerTag), characterManager);
            Play("Bob has the attention",
                () => characterManager.SignalCharacterAttention(characterManager.GetActiveCharacter("Bob")),
                characterManager);
            Play("Alice is happy",
                () => manager.ChangeEmotion(characterManager.GetCharacterDefinedInGameByIdOrNameOrAlias("Alice"),
                    "happy"), characterManager);
            Play("Bob exits", () => characterManager.ExitCharacter(characterManager.GetActiveCharacter("Bob")),
                characterManager);
            Play("Everyone exits", () => characterManager.ExitAllCharacters(), characterManager);
        }

        public static VNCharacterManager BuildScene(out CharacterLayer layer)
        {
            Screen.width = 1920;
            Screen.height = 1080;

            var stock = new CharacterStock<CharacterStockEntry> { name = "CharacterStock" };
            stock.Entries.Add(StockEntry("chr_alice", "Alice", "Al", new Color(1, 0.4f, 0.6f)));
            stock.Entries.Add(StockEntry("chr_bob", "Bob", "Bobby", new Color(0.3f, 0.5f, 1)));
            stock.Entries.Add(StockEntry("chr_drake", "Drake", "Dragon", new Color(0.2f, 0.8f, 0.2f)));

            var layerObject = new GameObject("Characters", typeof(RectTransform), typeof(CharacterLayer));
            layerObject.tag = LayerTag;
            layer = layerObject.GetComponent<CharacterLayer>();
            layer.actorPrefabs = new List<Actor>
            {
                ActorPrefab<Actor>("Alice", false, "Alice_neutral", "Alice_happy", "Alice_sad"),
                ActorPrefab<Actor>("Bob", false, "Bob_neutral", "Bob_angry"),
                ActorPrefab<DragonActor>("Drake", true, "Drake_idle", "Drake_roar")
            };

            var manager = new VNCharacterManager();
            manager.Construct(stock);
            manager.Initialize();
            layer.Construct(manager);

            return manager;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Time.AdvanceFrame(1 / 60f);
            }
        }

        private static CharacterStockEntry StockEntry(string id, string name, string alias, Color color)
        {
            return new CharacterStockEntry { ID = id, Name = name, aliases = new List<string> { alias }, color = color };
        }

        private static T ActorPrefab<T>(string name, bool spritesFacingLeft, params string[] emotionSpriteNames)
            where T : Actor
        {
            var prefab = new GameObject(name, typeof(RectTransform), typeof(Image), typeof(UIEffect), typeof(T));
            T actor = prefab.GetComponent<T>();
            actor.Name = name;
            actor.moveSpeed = 3000;
            actor.areSpritesFacingLeft = spritesFacingLeft;
            actor.emotionSprites = emotionSpriteNames.Select(n => new Sprite { name = n }).ToList();

            Image image = prefab.GetComponent<Image>();
            image.color = Color.white;
            image.sprite = actor.emotionSprites[0];

            // an actor starts out of attention, blurred
            UIEffect effect = prefab.GetComponent<UIEffect>();
            effect.effectFactor = 1;
            effect.blurFactor = 1;

            return actor;
        }

        private static void Play(string step, Action action, ICharacterManager characterManager)
        {
            Console.WriteLine(step);
            action();

            foreach (int frames in new[] { 10, 140 })
            {
                RunFrames(frames);
                Console.WriteLine("  " + frames + " frames later:");

                foreach (Actor actor in characterManager.GetActiveCharacters().Cast<Actor>())
                {
                    UIEffect effect = actor.GetComponent<UIEffect>();
                    Console.WriteLine("    " + actor.GetName() + ": x " + actor.root.anchoredPosition.x.ToString("0")
                                      + ", facing " + (actor.IsFacingRight() ? "right" : "left")
                                      + ", effect " + effect.effectFactor + ", blur " + effect.blurFactor
                                      + ", sprite " + actor.GetComponent<Image>().sprite.name);
                }
            }
        }
    }
}
