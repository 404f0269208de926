using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Holds shop state, level timing and flying object spawning. Other scripts read gameStart to tell
/// the build phase from the play phase.
/// </summary>
public class GameManager : MonoBehaviour
{
    //pang store sa wall di pa na ispawn
    public int walls;
    //pang store sa mga wall pa na pili piliin niya
    public int choosenWall;
    //price ng wall no.1
    public int price;
    //currency na gamit niya
    public int playerCurrency;
    //para sa pag pili sa mga speawnpoints  
    public int flyingObjSpawnPointsValue;
    //para sa flying obj spawn point
    public int x;

    //para malaman kung ilan level na yon
    public int currentLevel;
    //level lenght
    public int levelLength;
    //pang store sa ball para sa flying obj
    public int flyingObjValue;

    //pang store sa spawwn wall pag na pili na siyang gagamitin pag click sa mouse
    public GameObject spawnWall;
    //particle wind
    public GameObject rainParticleEffect;

    //drag and dop na wind
    public GameObject windGameObject;

    //check kung ibebentang wall
    public bool isWallSpawning;
    //check kung pwedeng magspawn ng wall
    public bool canSpawnWall;
    //check if sorp opt can sell wall
    public bool canSellWall;

    //para sa levels
    public bool gameStart;

    //pang kita ng player ng mga currency gamit
    public Text Money;

    //para lang malaman free space siya or UI ung na click
    public moveAwayHUD _moveAwayHUD;
    public Background _background;

    public GameObject[] wallList;
    public GameObject[] flyingObj;

    public Transform[] flyingObjSpawnPoints;

    //ways to randomize the wind sprites
    public float xMinWindSpeed;
    public float xMaxWindSpeed;
    public float yMinWindSpeed;
    public float yMaxWindSpeed;

    //intensity of timer pang randomize ng intensity ng flyingobj or minsan wala
    public float minIntensity;
    public float maxIntensity;
    public float intensity;

    //pang timer na nagsisimula sa game o true ang bool
    public float timer;
    public float spawnTime = 3f;
    //the round's own clock, apart from the spawn timer
    public float levelTimer;

    private void Start() {
        // Counts walls tagged "Walls" when the scene starts.
        walls = GameObject.FindGameObjectsWithTag("Walls").Length;
    }
    
    /// <summary>
    /// Spawns a random object at a random point whenever timer reaches intensity, then draws the
    /// next interval.
    /// </summary>
    void SpawnBall()
    {
        timer = timer + Time.deltaTime;

        if(timer >= intensity)
        {
            intensity = Random.Range(minIntensity, maxIntensity);

            // The int overload excludes the max, so the index stays in range. An empty array gives
            // 0, and indexing it throws.
            flyingObjSpawnPointsValue = Random.Range(0, flyingObjSpawnPoints.Length);
            flyingObjValue = Random.Range(0, flyingObj.Length);
 
            Instantiate(flyingObj[flyingObjValue], new Vector2(flyingObjSpawnPoints[flyingObjSpawnPointsValue].position.x, flyingObjSpawnPoints[flyingObjSpawnPointsValue].position.y), Quaternion.identity);
            
            timer = 0;

            flyingObjSpawnPointsValue = 0;
        }
    }
    
    public void Spawn()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // ScreenToWorldPoint returns the camera's z. Zeroing it keeps the wall on the game plane.
        mousePos.z = 0;
        Instantiate(spawnWall, mousePos, Quaternion.identity);
        // One wall per pick. The player must choose again from the shop.
        isWallSpawning = false;
    }

    private void Update() {
        if (gameStart==true)
        {
            SpawnBall();
            LevelProgress();
        }

        // Clicks on UI, such as shop buttons, are ignored so a pick doesn't also place a wall.
        if (EventSystem.current.IsPointerOverGameObject() == false) {
            if (isWallSpawning == true) {
                if (Input.GetMouseButtonDown(0)) {
                    // With 100 money a wall priced 100 can still be bought.
                    if (playerCurrency >= price) {
                        playerCurrency = playerCurrency - price;
                        Spawn();
                    }else{
                        Debug.Log("No Money");
                    }
                }
            }
        }

        Money.text = "Money: " + playerCurrency;
    }
    /// <summary>
    /// Sets length, wind range and spawn interval by currentLevel. Levels above 4 keep the previous
    /// values.
    /// </summary>
    public void LevelProgress()
    {
        levelTimer = levelTimer + Time.deltaTime;
        if (currentLevel == 1)
        {
            levelLength=5 ;

            xMinWindSpeed = -10f;
            // Float Random.Range returns values between the two bounds even when min exceeds max,
            // so wind spans -20 to -10 here.
            xMaxWindSpeed = -20f;
            yMinWindSpeed = -10f;
            yMaxWindSpeed = -20f;

            minIntensity = 0f;
            maxIntensity = 4f;
        }

        else if (currentLevel == 2)
        {
            levelLength = 10;

            xMinWindSpeed = 10f;
            xMaxWindSpeed = 20f;
            yMinWindSpeed = 10f;
            yMaxWindSpeed = 20f;

            minIntensity = 0f;
            maxIntensity = 4f;
        }

        else if (currentLevel == 3)
        {
            levelLength = 15;

            xMinWindSpeed = 10f;
            xMaxWindSpeed = 30f;
            yMinWindSpeed = 10f;
            yMaxWindSpeed = 20f;

            minIntensity = 0f;
            maxIntensity = 1f;
        }

        else if (currentLevel == 4)
        {
            levelLength = 20;

            xMinWindSpeed = 10f;
            xMaxWindSpeed = 20f;
            yMinWindSpeed = 10f;
            yMaxWindSpeed = 20f;

            minIntensity = 0f;
            maxIntensity = .5f;
        }

        if (levelTimer >= levelLength)
        {
            Debug.Log("Times up");
            levelTimer = 0;
            // Returns to the build phase. Walls become draggable and the player stops colliding.
            gameStart = false;
            _background.startthegame = false;
        }
    }
    public void WallOption()
    {
        switch (choosenWall)
        {
            // choosenWall is 1-based, so wallList needs at least 8 entries. Any other value leaves
            // the previous spawnWall.
            case 8:
                Debug.Log("Wooden roof "+price);
                spawnWall = wallList[7];     
                break;
            case 7:
                Debug.Log("Brick roof" + price);
                spawnWall = wallList[6];
                break;
            case 6:
                Debug.Log("Iron roof" + price);
                spawnWall = wallList[5];
                break;
            case 5:
                Debug.Log("Iron " + price);
                spawnWall = wallList[4];
                break;
            case 4:
                Debug.Log("Hollow Block "+price);
                spawnWall = wallList[3];
                break;
            case 3:
                Debug.Log("Brick " + price);
                spawnWall = wallList[2];
                break;
            case 2:
                Debug.Log("Plywood " + price);
                spawnWall = wallList[1];
                break;
            case 1:
                print("Bamboo " + price);
                spawnWall = wallList[0];
                break;
            default:
                print("Emplty wall"+ price);
                break;
        }
    }

    /// <summary>
    /// Sell mode: clicking a wall refunds it. Placing is turned off so one click can't do both.
    /// </summary>
    public void SellWall()
    {
        canSellWall = true;
        isWallSpawning = false;
    }
    public void Cancle()
    {
        canSellWall = false;
        isWallSpawning = false;
    }
    public void StartGame()
    {
        Debug.Log("Game Start");
        gameStart = true;
        isWallSpawning = false;
        windGameObject.SetActive(true);
        _background.startthegame = true;
        // Incremented before LevelProgress, so starting from 0 the first round uses level 1.
        currentLevel = currentLevel + 1;
        LevelProgress();
        _moveAwayHUD.startthegame = true;
    }
    public void Restart()
    {
        SceneManager.LoadScene("Stage 1");
    }
    public void BackToMenu()
    {
        SceneManager.LoadScene("Main Menu");
    }
}
