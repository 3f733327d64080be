/*
 * Handles attention and exits for actors shown on screen. Only one actor holds attention at a
 * time. Exits either slide actors off screen and remove and destroy them once their leaving
 * animation finishes, or drop them all at once.
 */
using System.Linq;
using UnityEngine;

namespace CharacterManagement
{
    public partial class VNCharacterManager : BaseCharacterManager
    {
        public override void SignalCharacterAttention(ICharacter character)
        {
            // Every active character loses attention first, so the signalled one is left as the
            // only one holding it.
            ActiveCharacters.Cast<IActor>().ToList().ForEach(e => e.SetAttention(false));
            var actor = character as IActor;
            actor.SetAttention(true);
            actor.Leaving = false;

            GiveCharacterPositionOnScreen(actor);
        }

        public override void ExitCharacter(ICharacter actorToExit)
        {
            if (actorToExit == null) return;
            var actor = actorToExit as IActor;
            if (actor == null) return;
            actor.Leaving = true;
            actor.MoveHorizontalOffScreen();
            // Removal and destruction wait for the leaving-animation callback, so the actor stays
            // active while it slides out.
            actor.OnActorLeavingAnimationFinished += () => {
                ActiveCharacters.Remove(actorToExit);
                // Only a concrete Actor can be destroyed; other IActor types are removed from the
                // list and only logged.
                var exitedActor = actorToExit as Actor;
                if(exitedActor != null)
                {
                    exitedActor.Destroy();
                }
                else
                {
                    Debug.LogError("cant cast to gameobject or null");
                }
            };
        }
        public void ExitCharacter(string characterName)
        {
            ExitCharacter(GetActiveCharacter(characterName));
        }
        public override void ExitAllCharacters(bool instant = false)
        {
            if (!instant)
                ActiveCharacters.Cast<Actor>().ToList().ForEach(e =>
                {
                    e.Leaving = true;
                    e.MoveHorizontalOffScreen();
                    e.OnActorLeavingAnimationFinished += () =>
                    {
                        ActiveCharacters.Remove(e);
                        e.Destroy();
                    };
                });
            else
            {
                ActiveCharacters.Cast<Actor>().ToList().ForEach(e =>
                {
                    e.Leaving = true;
                    e.Destroy();
                });
                // The instant path destroys each actor without animation, then empties the list in
                // one step.
                ActiveCharacters.Clear();
            }
        }
    }
}
