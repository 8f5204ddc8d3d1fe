/*
 * Spawns obstacles on a timer while a level runs. Init builds a pool from the enabled obstacle
 * types and sets the spawn interval. Update counts up to that interval and then calls
 * CreateObstacle, and it pauses whenever EndGame is set. Each spawn picks a random type and a
 * random height between Down and Up. It places the obstacle at the left edge (Down's x) or the
 * right edge (Up's x) and shows a warning on that side of the screen. The chosen type then leaves
 * the pool. When the pool is empty, SceneComunicator is asked to initialize it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    public static ObstacleManager Instance;
    public bool IsActive;
    public float TimeInstantiate, Count;
    public RectTransform WarningLeft, WarningRight;
    public GameObject Canvas;
    public Transform Up, Down;
    public List<GameObject> Obstacles;
    #region Variables
    public GameObject Needle, Wood, Mine, Rocket, Bird;
    #endregion

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SceneComunicator.Instance.InitObstacle();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.EndGame)
            return;
        if (IsActive)
        {
            if (Count < TimeInstantiate)
            {
                Count += Time.deltaTime;
            }
            else
            {
                CreateObstacle();
            }
        }
    }

    public void Init(bool needle, bool wood, bool mine, bool rocket, bool bird, float time)
    {
        if (needle)
            Obstacles.Add(Needle);
        if (wood)
            Obstacles.Add(Wood);
        if (mine)
            Obstacles.Add(Mine);
        if (rocket)
            Obstacles.Add(Rocket);
        if (bird)
            Obstacles.Add(Bird);
        // With no types enabled the manager stays inactive, so Update never spawns anything.
        if(Obstacles.Count > 0)
            IsActive = true;
        TimeInstantiate = time;
    }

    public void CreateObstacle()
    {
        Count = 0;
        int index = Random.Range(0, Obstacles.Count);
        float y = Random.Range(Down.position.y, Up.position.y);
        // Gives 0 for the left side or 1 for the right side.
        int side = Random.Range(0, 2);
        if (side == 0)
        {
            Vector2 o = new Vector2(Down.position.x, y);
            RectTransform warn = Instantiate(WarningLeft, Vector2.zero, Quaternion.identity);
            warn.SetParent(Canvas.transform);
            // The warning sits on the left screen edge at the obstacle's screen height.
            warn.position = new Vector2(0, Camera.main.WorldToScreenPoint(o).y);
            warn.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            Destroy(warn.gameObject, 2);
            Instantiate(Obstacles[index], o, Quaternion.identity);
            // Removing the type means each enabled type appears once before the pool is refilled.
            Obstacles.Remove(Obstacles[index]);

        }
        else
        {
            Vector2 o = new Vector2(Up.position.x, y);
            RectTransform warn = Instantiate(WarningRight, Vector2.zero, Quaternion.identity);
            warn.SetParent(Canvas.transform);
            warn.position = new Vector2(Screen.width, Camera.main.WorldToScreenPoint(o).y);
            warn.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            Destroy(warn.gameObject, 2);
            Instantiate(Obstacles[index], o, Quaternion.identity);
            Obstacles.Remove(Obstacles[index]);
        }
        if (Obstacles.Count == 0)
            SceneComunicator.Instance.InitObstacle();

    }
}
