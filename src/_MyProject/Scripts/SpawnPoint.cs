/*
 * Marks a scene object and exposes its own transform as SpawnRoot for callers to spawn at.
 */
using UnityEngine;

namespace Game.Scripts
{
    public class SpawnPoint : MonoBehaviour
    {
        public Transform SpawnRoot => transform;
    }
}
