/*
 * Holds two serialized, Inspector-hidden lists that pair icon names with sprites by position. An
 * achievement name is turned into a sprite by finding the name's index in one list and reading the
 * same index in the other. Subclasses supply the tracked enum type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Ralleno
{
    public abstract class AchievementManagerBase : MonoBehaviour
    {
        [HideInInspector]
        [SerializeField]
        private List<string> achievementIconNames = new List<string>();

        [HideInInspector]
        [SerializeField]
        private List<Sprite> achievementIcons = new List<Sprite>();

        public abstract Type AchievementType { get; }

        protected Sprite GetAchievementIcon(string achievement)
        {
            // An unknown name gives index -1, and a name whose index is past the end of the sprite
            // list also returns null.
            int iconIndex = achievementIconNames.FindIndex(match => match == achievement);
            if (iconIndex >= 0 && iconIndex < achievementIcons.Count)
            {
                return achievementIcons[iconIndex];
            }

            return null;
        }
    }
}
