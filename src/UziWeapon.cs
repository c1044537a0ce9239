/*
 * Fires an automatic weapon while Fire1 is held. Update waits until fireRate seconds have passed
 * since the last shot and calls Fire. Fire auto-aims, drops shots aimed too far from the camera's
 * heading, plays the sound and spawns a shell and a bullet. _lastfireTime is pushed ahead on each
 * enable, so firing can't start at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UziWeapon : MonoBehaviour
{
    public Transform shotPoint;
    public Transform shellDropPoint;
    public GameObject bulletPrefab;
    public GameObject shellPrefab;
    public AudioClip fireSound;

    public AudioSource source;

    public float fireRate = 0.1f;

    protected float autoaimDist = 30f;
    public string[] effectedTags = new string[]{"Enemy"};

    float accuracy = 0.5f;

    bool _fire; 

    public GameObject y;

    private void Awake()
    {
        y.SetActive(false);
    }

    protected Vector3 aimDir;
    protected float _lastfireTime;


    // Use this for initialization
    void Start()
    {
        source.clip = fireSound;
    }

    void OnEnable()
    {
        // Firing needs _lastfireTime + fireRate < Time.time, so with fireRate 0.1 the first shot
        // comes about 0.3 s after enabling.
        _lastfireTime = Time.time + fireRate*2;
    }

    public float aimRotation;

    // Update is called once per frame
    void Update()
    {
        _fire = RunnerInput.input.GetButton("Fire1");

        // At most one shot per frame, so the frame rate also caps the rate. A shot Fire drops
        // leaves the timer unchanged, so it is retried next frame.
        if (_lastfireTime + fireRate< Time.time)
        { 
            if (_fire) 
            {
                Fire();
            }
            else
            {
                y.SetActive(false);
            }
        }
    }

    void Fire()
    {
        if (!gameObject.activeInHierarchy) return;

        aimDir = GameController.AutoAim(shotPoint.position, shotPoint.forward, 15f, 90);
        Vector3 camRot = Quaternion.LookRotation(GameController.gameController.cam.transform.forward).eulerAngles;
        Vector3 aimRot = Quaternion.LookRotation(aimDir).eulerAngles;
        // This is the signed yaw gap in degrees, from -180 to 180. A camera yaw of 350 and an aim
        // yaw of 20 give 30, which still fires.
        aimRotation =Mathf.DeltaAngle(camRot.y, aimRot.y);

        // Skips the shot when the target is more than 30 degrees either side of where the camera
        // faces.
        if (Mathf.Abs(aimRotation) > 30) return;

        source.Play();

        // The aim direction is jittered by up to accuracy degrees per axis.
        StartCoroutine(CreateBullet(shotPoint.position + Quaternion.Euler(Random.insideUnitSphere * accuracy) * aimDir));

        // The timer resets only after a shot actually fires.
        _lastfireTime = Time.time;
    }

    /// <summary>
    /// Yields nothing before spawning, so both objects are created within the Fire call.
    /// </summary>
    IEnumerator CreateBullet(Vector3 aimPoint)
    {
        Vector3 point = shotPoint.position;

        GameObject shell = (GameObject) Instantiate(shellPrefab, Vector3.zero, Quaternion.identity);
        shell.transform.position = shellDropPoint.position;
        shell.transform.LookAt(shellDropPoint.position + shellDropPoint.forward);

        GameObject bullet = (GameObject)Instantiate(bulletPrefab, Vector3.zero, Quaternion.identity);
        bullet.transform.position = point;
        // The bullet starts at shotPoint and faces aimPoint, which lies one unit along the
        // jittered aim direction.
        bullet.transform.LookAt(aimPoint);
        y.SetActive(true);

        yield break;
    }
}
