/*
 * A collectible bomb reacts to 2D trigger contact. When the player touches it, it shows a chest
 * marker, gives the player's LayBombs one more bomb, updates the GameManager, plays a sound and
 * removes itself. When a bullet hits it, it spawns a bomb and explodes it at once. References are
 * looked up in Awake, before any trigger fires.
 */
using UnityEngine;

public class bombCollect : MonoBehaviour
{
    private GameManager GameManagerRef;
    private SoundManager SoundMgr;
    public GameObject Chest1xUI;
    public GameObject BombPrefab;

    // Use this for initialization
    void Awake()
    {
        // Looked up by exact object name, so a missing or renamed scene object leaves these null
        // and later calls throw.
        GameManagerRef = GameObject.Find("GameManager").GetComponent<GameManager>();
        SoundMgr = GameObject.Find("SoundManager").GetComponent<SoundManager>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Destroy gameobject when player comes in contact.
        if (other.gameObject.tag == "Player")
        {
            //Update Stuff
            Vector3 temp = transform.position;
            // Places the chest marker 1.5 units above the pickup.
            temp.y += 1.5f;
            Instantiate(Chest1xUI, temp, Quaternion.identity);
            other.GetComponent<LayBombs>().bombCount++;
            GameManagerRef.UpdateBombs(0);
            // Both branches reset this counter before the pickup is destroyed.
            GameManagerRef.BombSpwanCount = 0;
            SoundMgr.ChestEvent(1);
            Destroy(gameObject);
        }
        // Instantly activate when it comes in contact with bullets
        else if (other.gameObject.tag == "Bullet")
        {
            GameManagerRef.BombSpwanCount = 0;
            // The z value is forced to 0, so the spawned bomb sits on the 2D plane whatever the
            // pickup's depth.
            GameObject tempbomb = Instantiate(BombPrefab, new Vector3(transform.position.x, transform.position.y, 0), transform.rotation) as GameObject;
            tempbomb.GetComponent<Bomb>().Explode();
            Destroy(gameObject);
        }
    }
}
