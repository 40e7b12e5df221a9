/*
 * Turns one firing request into pooled bullet objects. InitBullet looks up the WeaponInfo for
 * wmi.weaponId and dispatches on wmi.mode to one of the Excute methods. Each Excute method takes
 * bullets from WholeControl's bulletPool, calls Bullet.Init with the parent, side, target, power,
 * a delay, a start point and a rotation, then adds and initialises a movement component
 * (DirectMove, ToSideMove, BackToFrontMove or SeparateMove). The GetPoints helpers supply muzzle
 * points offset 0.3 units along the parent's right axis. The only state kept between calls is the
 * leftOrright side flag.
 */
using UnityEngine;

public class BulletControl
{
    /// <summary>
    /// Side flag handed to ToSideMove.Init. Excute3 flips it once per call and Excute4 flips it
    /// once per bullet, and nothing resets it, so the side carries over between calls and between
    /// parents. Starting from false, an Excute4 call with count 3 gives false, true, false and
    /// leaves it true for the next sideways shot.
    /// </summary>
    private bool leftOrright;

    public BulletControl()
    {
    }

    public void Init()
    {
    }

    /// <summary>
    /// wmi.weaponId must be a valid key into allWeaponInfo, and wmi.mode picks the pattern; modes
    /// outside 0 to 10 fire nothing. Modes 6 and 10 both use Excute6 and differ only in isfirst,
    /// which decides whether the SeparateMove bullet looks for extra targets. Mode 3 ignores count
    /// and fires one bullet.
    /// </summary>
    public void InitBullet(GameObject parent, WeaponModeInfo wmi, GameObject target, CustemType.RoleType type, float power, int count, float attackArea)
    {
        WeaponInfo wi = WholeControl.Instance.weaponData.allWeaponInfo[wmi.weaponId];
        switch (wmi.mode)
        {
            case 0:
                Excute0(parent, wi, target, type, power, count, attackArea);
                break;
            case 1:
                Excute1(parent, wi, target, type, power, count, attackArea);
                break;
            case 2:
                Excute2(parent, wi, target, type, power, count, attackArea);
                break;
            case 3:
                Excute3(parent, wi, target, type, power, attackArea);
                break;
            case 4:
                Excute4(parent, wi, target, type, power, count, attackArea);
                break;
            case 5:
                Excute5(parent, wi, target, type, power, count, attackArea);
                break;
            case 6:
                Excute6(parent, parent.transform.position, wi, target, type, power, true, count, attackArea);
                break;
            case 7:
                Excute7(parent, wi, target, type, power, count, attackArea);
                break;
            case 8:
                Excute8(parent, wi, target, type, power, count, attackArea);
                break;
            case 9:
                Excute9(parent, wi, target, type, power, count, attackArea);
                break;
            case 10:
                Excute6(parent, parent.transform.position, wi, target, type, power, false, count, attackArea);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fires count bullets from the parent's own position, staggered by the delay argument 0.1 * i,
    /// so count 4 gives delays 0, 0.1, 0.2 and 0.3. A count of zero or less spawns nothing.
    /// </summary>
    private void Excute0(GameObject parent, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, int count, float area)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
            // Each bullet is moved to (100,100,0) before Bullet.Init, which receives the real
            // start point. The same point is used as the container position in
            // BulletPool.InstantiateBullet.
            bullet.transform.position = new Vector3(100f, 100f, 0f);
            bullet.AddComponent<DirectMove>();
            bullet.GetComponent<Bullet>().Init(parent, type, target, power, (float)i * 0.1f, parent.transform.position, parent.transform.rotation, wi);
            // DirectMove.Init must run after Bullet.Init, because it reads Bullet.target and
            // Bullet.wi to fix its destination and speed.
            bullet.GetComponent<DirectMove>().Init();
        }
    }

    /// <summary>
    /// Maps a bullet count to the point sets built by GetPoints1 to GetPoints6; counts outside 1 to
    /// 6 return null.
    /// </summary>
    private Vector3[] GetPointsByCount(GameObject parent, int count)
    {
        switch (count)
        {
            case 1:
                return GetPoints1(parent);
            case 2:
                return GetPoints2(parent);
            case 3:
                return GetPoints3(parent);
            case 4:
                return GetPoints4(parent);
            case 5:
                return GetPoints5(parent);
            case 6:
                return GetPoints6(parent);
            default:
                return null;
        }
    }

    /// <summary>
    /// Fires one bullet per point, all with delay 0, each starting at its own point with the
    /// parent's rotation. Count 3, for example, fires from the centre and from 0.3 units either
    /// side.
    /// </summary>
    private void Excute1(GameObject parent, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, int count, float area)
    {
        Vector3[] pArr = GetPointsByCount(parent, count);
        foreach (var item in pArr)
        {
            GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
            bullet.transform.position = new Vector3(100f, 100f, 0f);
            bullet.AddComponent<DirectMove>();
            bullet.GetComponent<Bullet>().Init(parent, type, target, power, 0f, item, parent.transform.rotation, wi);
            bullet.GetComponent<DirectMove>().Init();
        }
    }

    /// <summary>
    /// Uses the same points as Excute1, but the delay grows by 0.1 per bullet in array order. For
    /// count 3 the centre bullet gets 0, the right one 0.1 and the left one 0.2.
    /// </summary>
    private void Excute2(GameObject parent, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, int count, float area)
    {
        float delayTime = 0f;
        Vector3[] pArr = GetPointsByCount(parent, count);
        foreach (var item in pArr)
        {
            GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
            bullet.transform.position = new Vector3(100f, 100f, 0f);
            bullet.AddComponent<DirectMove>();
            bullet.GetComponent<Bullet>().Init(parent, type, target, power, delayTime, item, parent.transform.rotation, wi);
            bullet.GetComponent<DirectMove>().Init();
            delayTime += 0.1f;
        }
    }

    /// <summary>
    /// Fires a single sideways bullet from the parent's position and takes no count. leftOrright is
    /// read before it is flipped, so consecutive calls alternate sides.
    /// </summary>
    private void Excute3(GameObject parent, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, float area)
    {
        GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
        bullet.transform.position = new Vector3(100f, 100f, 0f);
        bullet.AddComponent<ToSideMove>();
        bullet.GetComponent<Bullet>().Init(parent, type, target, power, 0f, parent.transform.position, parent.transform.rotation, wi);
        bullet.GetComponent<ToSideMove>().Init(leftOrright, area);
        leftOrright = !leftOrright;
    }

    /// <summary>
    /// Fires count sideways bullets whose side alternates per bullet. The delay argument is i, a
    /// step of 1 per bullet, against the 0.1 step used by the straight modes.
    /// </summary>
    private void Excute4(GameObject parent, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, int count, float area)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
            bullet.transform.position = new Vector3(100f, 100f, 0f);
            bullet.AddComponent<ToSideMove>();
            bullet.GetComponent<Bullet>().Init(parent, type, target, power, (float)i * 1f, parent.transform.position, parent.transform.rotation, wi);
            bullet.GetComponent<ToSideMove>().Init(leftOrright, area);
            leftOrright = !leftOrright;
        }
    }

    /// <summary>
    /// Fans the bullets out by angle rather than by position. Even indexes go to one side and odd
    /// indexes mirror them, widening by 20 degrees every two bullets, and every angle is offset by
    /// the parent's z rotation. For a player parent at z 0, indexes 0 to 3 get 170, -170, 150 and
    /// -150; for an enemy they get 10, -10, 30 and -30. Any other role keeps the identity rotation.
    /// </summary>
    private void Excute5(GameObject parent, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, int count, float area)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
            bullet.transform.position = new Vector3(100f, 100f, 0f);
            bullet.AddComponent<BackToFrontMove>();
            Quaternion q = Quaternion.identity;
            if (type == CustemType.RoleType.Player)
            {
                // Integer division pairs the indexes into steps: i 0 and 1 use step 0, i 2 and 3
                // use step 1, and i 4 and 5 use step 2.
                if (i % 2 == 0)
                {
                    q = Quaternion.Euler(new Vector3(0f, 0f, 170 - (i / 2) * 20 + parent.transform.eulerAngles.z));
                }
                else
                {
                    q = Quaternion.Euler(new Vector3(0f, 0f, -170 + ((i - 1) / 2) * 20 + parent.transform.eulerAngles.z));
                }
            }
            else if (type == CustemType.RoleType.Enemy)
            {
                if (i % 2 == 0)
                {
                    q = Quaternion.Euler(new Vector3(0f, 0f, 10 + (i / 2) * 20 + parent.transform.eulerAngles.z));
                }
                else
                {
                    q = Quaternion.Euler(new Vector3(0f, 0f, -10 - ((i - 1) / 2) * 20 + parent.transform.eulerAngles.z));
                }
            }
            bullet.GetComponent<Bullet>().Init(parent, type, target, power, (float)i * 0.1f, parent.transform.position, q, wi);
            // BackToFrontMove receives the bullet index as well as area, after Bullet.Init has
            // already been given the fan rotation q.
            bullet.GetComponent<BackToFrontMove>().Init(i, area);
        }
    }

    /// <summary>
    /// Public because SeparateMove.FindTarget also calls it, passing the first target's position as
    /// startPos so chained bullets start where the first one struck. Unlike the other modes it uses
    /// the Bullet.Init overload without a delay and skips the (100,100,0) step. count and area go
    /// to SeparateMove, where count caps how many extra targets a first bullet branches to.
    /// </summary>
    public void Excute6(GameObject parent, Vector3 startPos, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, bool isfirst, int count, float area)
    {
        GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
        bullet.AddComponent<SeparateMove>();
        bullet.GetComponent<Bullet>().Init(parent, type, target, power, startPos, parent.transform.rotation, wi);
        bullet.GetComponent<SeparateMove>().Init(isfirst, count, area);

    }

    /// <summary>
    /// Fires count / 2 pairs from the two side points, with pair i getting delay 0.1 * i, so count
    /// 6 gives three pairs at 0, 0.1 and 0.2. Only an even count fires; an odd count spawns
    /// nothing.
    /// </summary>
    private void Excute7(GameObject parent, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, int count, float area)
    {
        if (count % 2 == 0)
        {
            int n = count / 2;
            for (int i = 0; i < n; i++)
            {
                // The pair of points is recomputed from the parent's current transform for each
                // volley.
                Vector3[] pArr = GetPointsByCount(parent, 2);
                foreach (var item in pArr)
                {
                    GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
                    bullet.transform.position = new Vector3(100f, 100f, 0f);
                    bullet.AddComponent<DirectMove>();
                    bullet.GetComponent<Bullet>().Init(parent, type, target, power, (float)i * 0.1f, item, parent.transform.rotation, wi);
                    bullet.GetComponent<DirectMove>().Init();
                }
            }
        }
    }

    /// <summary>
    /// Works like Excute7 with three points (centre and both sides) per volley. count must be a
    /// multiple of 3, so count 9 fires three volleys at 0, 0.1 and 0.2, while count 7 fires
    /// nothing.
    /// </summary>
    private void Excute8(GameObject parent, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, int count, float area)
    {
        if (count % 3 == 0)
        {
            int n = count / 3;
            for (int i = 0; i < n; i++)
            {
                Vector3[] pArr =  GetPointsByCount(parent, 3);
                foreach (var item in pArr)
                {
                    GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
                    bullet.transform.position = new Vector3(100f, 100f, 0f);
                    bullet.AddComponent<DirectMove>();
                    bullet.GetComponent<Bullet>().Init(parent, type, target, power, (float)i * 0.1f, item, parent.transform.rotation, wi);
                    bullet.GetComponent<DirectMove>().Init();
                }
            }
        }
    }

    /// <summary>
    /// For each group of three, the two side bullets get delay 0.1 and the centre bullet gets delay
    /// 0. The delays do not depend on i, so count 6 gives two groups with the same timing.
    /// </summary>
    private void Excute9(GameObject parent, WeaponInfo wi, GameObject target, CustemType.RoleType type, float power, int count, float area)
    {
        if (count % 3 == 0)
        {
            int n = count / 3;
            for (int i = 0; i < n; i++)
            {
                Vector3[] pArr1 = GetPointsByCount(parent, 2);
                foreach (var item in pArr1)
                {
                    GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
                    bullet.transform.position = new Vector3(100f, 100f, 0f);
                    bullet.AddComponent<DirectMove>();
                    bullet.GetComponent<Bullet>().Init(parent, type, target, power, 0.1f, item, parent.transform.rotation, wi);
                    bullet.GetComponent<DirectMove>().Init();
                }
                Vector3[] pArr2 = GetPointsByCount(parent, 1);
                foreach (var item in pArr2)
                {
                    GameObject bullet = WholeControl.Instance.bulletPool.GetABullet(wi);
                    bullet.transform.position = new Vector3(100f, 100f, 0f);
                    bullet.AddComponent<DirectMove>();
                    bullet.GetComponent<Bullet>().Init(parent, type, target, power, 0f, item, parent.transform.rotation, wi);
                    bullet.GetComponent<DirectMove>().Init();
                }
            }
        }
    }

    private Vector3[] GetPoints1(GameObject parent)
    {
        Vector3[] pArr = new Vector3[1];
        pArr[0] = parent.transform.position;
        return pArr;
    }

    /// <summary>
    /// Two points 0.3 units along and against the parent's normalised right axis. With the parent
    /// at the origin and right = (1,0,0), they are (0.3,0,0) and (-0.3,0,0).
    /// </summary>
    private Vector3[] GetPoints2(GameObject parent)
    {
        Vector3[] pArr = new Vector3[2];
        pArr[0] = parent.transform.right.normalized * 0.3f + parent.transform.position;
        pArr[1] = parent.transform.right.normalized * -0.3f + parent.transform.position;
        return pArr;
    }

    /// <summary>
    /// The centre comes first, then right and left; this order sets how Excute2 staggers the
    /// bullets.
    /// </summary>
    private Vector3[] GetPoints3(GameObject parent)
    {
        Vector3[] pArr = new Vector3[3];
        pArr[0] = parent.transform.position;
        pArr[1] = parent.transform.right.normalized * 0.3f + parent.transform.position;
        pArr[2] = parent.transform.right.normalized * -0.3f + parent.transform.position;
        return pArr;
    }

    /// <summary>
    /// The right and left points each appear twice, so four bullets leave from two positions.
    /// </summary>
    private Vector3[] GetPoints4(GameObject parent)
    {
        Vector3[] pArr = new Vector3[4];
        pArr[0] = parent.transform.right.normalized * 0.3f + parent.transform.position;
        pArr[1] = parent.transform.right.normalized * -0.3f + parent.transform.position;
        pArr[2] = parent.transform.right.normalized * 0.3f + parent.transform.position;
        pArr[3] = parent.transform.right.normalized * -0.3f + parent.transform.position;
        return pArr;
    }

    /// <summary>
    /// The centre point, followed by the right/left pair twice.
    /// </summary>
    private Vector3[] GetPoints5(GameObject parent)
    {
        Vector3[] pArr = new Vector3[5];
        pArr[0] = parent.transform.position;
        pArr[1] = parent.transform.right.normalized * 0.3f + parent.transform.position;
        pArr[2] = parent.transform.right.normalized * -0.3f + parent.transform.position;
        pArr[3] = parent.transform.right.normalized * 0.3f + parent.transform.position;
        pArr[4] = parent.transform.right.normalized * -0.3f + parent.transform.position;
        return pArr;
    }

    /// <summary>
    /// The three-point set of GetPoints3, repeated twice.
    /// </summary>
    private Vector3[] GetPoints6(GameObject parent)
    {
        Vector3[] pArr = new Vector3[6];
        pArr[0] = parent.transform.position;
        pArr[1] = parent.transform.right.normalized * 0.3f + parent.transform.position;
        pArr[2] = parent.transform.right.normalized * -0.3f + parent.transform.position;
        pArr[3] = parent.transform.position;
        pArr[4] = parent.transform.right.normalized * 0.3f + parent.transform.position;
        pArr[5] = parent.transform.right.normalized * -0.3f + parent.transform.position;
        return pArr;
    }
}
