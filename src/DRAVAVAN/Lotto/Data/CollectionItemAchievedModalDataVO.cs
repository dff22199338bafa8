/*
 * Carries the data for a collection-item-achieved modal: title texts, the item's display and
 * sprite names, theme data, two Vector3 spawn positions and a collection number. It has no
 * deserialization and is filled by code.
 */
using UnityEngine;

using Altetia.Data;

namespace DRAVAVAN.Lotto.Data
{
    public class CollectionItemAchievedModalDataVO : KAbstractDataVO
    {
        public string TitleMessage;
        public string SubTitleMessage;

        public string CollectionItemDisplayName;
        public string CollectionItemSpriteName;

        public ThemeInstanceVO ThemeInstanceData;

        public Vector3 ChestSpawnPoint;
        public Vector3 TileSpawnPoint;

        public int CollectionNumber;

        public CollectionItemAchievedModalDataVO()
        {
        }
    }
}
