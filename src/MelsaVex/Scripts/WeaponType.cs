/*
 * Plain data for one weapon: spread, delay between shots, damage per projectile, projectiles per
 * shot and price.
 */
using UnityEngine;

namespace MelsaVex.VRSystem
{
    public class WeaponType : MonoBehaviour
    {
        public float dispersionFactor = 0.1f;
        public float timeBetweenShoots = 0.5f;
        public float projectileDamage = 10.0f;
        public int numberOfProjectilesPerShoot = 1;
        public int buyPrice = 0;
    }
}
