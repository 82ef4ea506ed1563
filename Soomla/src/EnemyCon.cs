/*
 * Holds four inspector-assigned scene object references for one enemy.
 */
using UnityEngine;

public class EnemyCon : MonoBehaviour {

    public GameObject mainEnemy;
    public GameObject headEnemy;
    public GameObject bloodEnemy;
    public GameObject muzzleGun;
}
