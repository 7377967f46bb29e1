/*
 * Runs a turn-based board game as a state machine stepped once per frame in Update. The player
 * rolls dice, picks one die, and walks a path. Each small enemy then steps one space, a random orb
 * or enemy may spawn, and the first living boss in a fixed chain moves. FindNeighbours fills
 * movableLocationPaths with every path of the requested length, and pathChosen and moveCounter
 * then drive MoveTolken along one of them until it resets the shared path state and applies
 * damage. Picking up orbs heals the player, removes a random small enemy, and counts toward
 * spawning and killing the bosses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoardManager : MonoBehaviour
{

    public state gameState = state.waiting;
    public List<GameObject> diceList = new List<GameObject>();
    public List<GameObject> diceSpawnList = new List<GameObject>();
    public List<BoardLocation> boardSpaces = new List<BoardLocation>();
    public GameObject shatteredSphere, RockPile1, RockPile2, RockPile3;
    public int orbsNeededToStartBosses;
    public int killedBunnies;
    public bool hasOrbBroken;
    public Button rollButton, diceOneButton, diceTwoButton;
    public GameObject PlayerTolken;
    /// <summary>
    /// Update treats the roll as complete once diceRollsReturned reaches this count; StartTurn
    /// receives the value already stored here.
    /// </summary>
    public int numberOfDiceToWaitFor;
    public int diceRollsReturned;
    public bool diceRolled;
    public int totalRolled;
    public int diceOneValue, diceTwoValue;
    /// <summary>
    /// Index into enemyList of the small enemy whose move is in progress; reset to 0 before the
    /// enemy phase begins.
    /// </summary>
    public int enemyMovePointer;
    /// <summary>
    /// Index of the next location along the chosen path; advanced only when a token arrives and
    /// reset to 0 at the path's end.
    /// </summary>
    public int moveCounter;
    /// <summary>
    /// Index into movableLocationPaths of the path the moving token follows, picked at random each
    /// time paths are built.
    /// </summary>
    public int pathChosen;
    /// <summary>
    /// Makes StartTurn run once per rolling phase; cleared again when a token finishes its path.
    /// </summary>
    private bool hasRolled;

    public BoardLocation currentPlayerBoardLocation;
    
    public GameObject smallEnemyPrefab, currentBoss;
    public List<GameObject> enemyList = new List<GameObject>();
    public bool spawnDenial;
    public GameObject denialEnemyPrefab;
    public GameObject denialGO;
    public bool killedDenial;

    public bool spawnAnger;
    public GameObject angerEnemyPrefab;
    public GameObject angerGO;
    public bool killedAnger;

    public bool spawnBarganing;
    public GameObject barganingEnemyPrefab;
    public GameObject barganingGO;
    public bool killedbarganing;

    public bool spawnDepression;
    public GameObject depressionEnemyPrefab;
    public GameObject depressionGO;
    public bool killedDepression;

    public GameObject orbPrefab; 
    int OrbCountMax = 2; 
    int OrbCount;  
    int orbPickupCounter;



    
    
    //A Temporary Path System for Selection of a Path
    public List<moveableLocatonPath> movableLocationPaths = new List<moveableLocatonPath>();
    /// <summary>
    /// Holds the path being extended during the depth-first search in FindNeighbours; each step
    /// adds a location before recursing and removes it afterwards.
    /// </summary>
    public List<BoardLocation> tempMoveableLocations = new List<BoardLocation>();
    List<BoardLocation> checkedLocations = new List<BoardLocation>();

       // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Colours the last location of each candidate path red, since that is where the path ends;
    /// every location must have a Renderer.
    /// </summary>
    void showmoveableLocations()
    {
        foreach (moveableLocatonPath movableLocation in movableLocationPaths)
        {
            movableLocation.boardLocation[movableLocation.boardLocation.Count - 1].GetComponent<Renderer>().material.color = Color.red;
        }
    }
        
    /// <summary>
    /// Restores the default board colour on the same end locations, so it must run while
    /// movableLocationPaths still holds the paths that were highlighted.
    /// </summary>
    void hidemoveableLocations()
    {
        foreach (moveableLocatonPath movableLocation in movableLocationPaths)
        {
            movableLocation.boardLocation[movableLocation.boardLocation.Count - 1].GetComponent<Renderer>().material.color = new Color(0.5f, 0.6f, 0.95f);
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Re-enables both die buttons only once every rolled die has reported back through
        // GetDiceRoll.
        if (diceRolled && numberOfDiceToWaitFor == diceRollsReturned)
        {
            diceRolled = false;
            diceOneButton.interactable = true;
            diceTwoButton.interactable = true;
        }

        if (gameState == state.rolling)
        {
            if (!hasRolled)
            {
                // hasRolled stops the dice being thrown again on later frames while this state
                // lasts.
                StartTurn(numberOfDiceToWaitFor);
                hasRolled = true;
            }
            if (numberOfDiceToWaitFor == diceRollsReturned)
            {
                gameState = state.waitingforselection;
            }
        }


        if (gameState == state.moving)
        {
            MoveTolken(PlayerTolken, 1);
        }

        if (gameState == state.finishedmoving)
        {
            enemyMovePointer = 0;
            gameState = state.enemyrolling;
        }

        if (gameState == state.enemyrolling)
        {
            // True once every enemy has moved; with an empty enemyList this holds at once and play
            // moves straight to the boss phase.
            if(enemyMovePointer + 1 > enemyList.Count)
            {
                gameState = state.bossrolling;
                enemyMovePointer = 0;
                CheckRandomSpawn();
            }
            else
            {
                // Small enemies always step exactly one space forward, choosing at random between
                // branches.
                FindMoveableLocations(1, enemyList[enemyMovePointer].GetComponent<Enemy>().currentBoardLocation, true);
                pathChosen = Random.Range(0, movableLocationPaths.Count);
                enemyList[enemyMovePointer].GetComponent<Enemy>().PlayMoveSound();
                gameState = state.enemymoving;
                
            }
        }

        if (gameState == state.enemymoving)
        {
            MoveTolken(enemyList[enemyMovePointer], 2);
        }

        if (gameState == state.finishedenemyMove)
        {
            
            enemyMovePointer++;
            gameState = state.enemyrolling;
        }

        if (gameState == state.bossrolling)
        {
            // Only the first boss in the chain that has spawned and is not yet killed moves;
            // bossmoving below checks the same conditions in the same order so the same boss walks
            // the path found here.
            if(spawnDenial && !killedDenial)
            {
                // Denial walks three spaces backward through boardLocationPrevious.
                FindMoveableLocations(3, denialGO.GetComponent<Enemy>().currentBoardLocation, false);
                pathChosen = Random.Range(0, movableLocationPaths.Count);
                gameState = state.bossmoving;

            }else if (spawnAnger && !killedAnger)
            {
                // Random.Range with integers excludes the upper bound, so Anger moves 3 or 4
                // spaces forward.
                FindMoveableLocations(Random.Range(3, 5), angerGO.GetComponent<Enemy>().currentBoardLocation, true);
                pathChosen = Random.Range(0, movableLocationPaths.Count);
                gameState = state.bossmoving;
            }
            else if (spawnBarganing && !killedbarganing)
            {
                FindMoveableLocations(4, barganingGO.GetComponent<Enemy>().currentBoardLocation, true);
                pathChosen = Random.Range(0, movableLocationPaths.Count);
                gameState = state.bossmoving;
            }
            else if (spawnDepression && !killedDepression)
            {
                bool way;

                if (Random.Range(0, 2) == 1)
                {
                    way = true;
                }
                else
                {
                    way = false;
                }
                // Depression moves 1 to 4 spaces, forward or backward on a coin flip.
                FindMoveableLocations(Random.Range(1, 5), depressionGO.GetComponent<Enemy>().currentBoardLocation, way);
                pathChosen = Random.Range(0, movableLocationPaths.Count);
                gameState = state.bossmoving;

            }

            // With no boss on the board the boss phase is skipped and play returns to waiting.
            if (currentBoss)
            {
                currentBoss.GetComponent<Enemy>().PlayMoveSound();
            }
            else
            {
                gameState = state.waiting;
            }



        }

        if (gameState == state.bossmoving)
        {
            if (spawnDenial && !killedDenial)
            {
                MoveTolken(denialGO, 3);

            }
            else if (spawnAnger && !killedAnger)
            {
                MoveTolken(angerGO, 3);

            }
            else if (spawnBarganing && !killedbarganing)
            {
                MoveTolken(barganingGO, 3);

            }
            else if (spawnDepression && !killedDepression)
            {
                MoveTolken(depressionGO, 3);

            }



        }

        // Boss damage is applied inside MoveTolken, so this state only hands control back to the
        // player.
        if (gameState == state.bossattack)
        {
            gameState = state.waiting;
        }


        if (gameState == state.waiting)
        {
            rollButton.interactable = true;
        }


        // Key presses spawn bosses or orbs directly, outside the normal turn order; only Q checks
        // whether its boss already exists.
        if(Input.GetKeyDown(KeyCode.Q))
        {
            if(!spawnDenial)
            {
                SpawnBoss(denialEnemyPrefab, ref denialGO, ref spawnDenial);
                spawnDenial = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            SpawnBoss(angerEnemyPrefab, ref angerGO, ref spawnAnger);
            
        }
        if(Input.GetKeyDown(KeyCode.E))
        {
            SpawnBoss(barganingEnemyPrefab, ref barganingGO, ref spawnBarganing);
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            SpawnBoss(depressionEnemyPrefab, ref depressionGO, ref spawnDepression);
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            SpawnOrb();
        }
        
        
        
            
    }

    


    /// <summary>
    /// Starts a turn from the roll button: Update then throws the dice, and the die buttons stay
    /// disabled until every die has returned a value.
    /// </summary>
    public void RollDicePress()
    {
        gameState = state.rolling;

        rollButton.interactable = false;
        diceOneButton.interactable = false;
        diceTwoButton.interactable = false;
        diceOneButton.GetComponentInChildren<Text>().text = string.Empty;
        diceTwoButton.GetComponentInChildren<Text>().text = string.Empty;
    }


    private void CheckRandomSpawn()
    {
        // Integer Random.Range(0,3) gives 0, 1 or 2, so an orb spawns one time in three and an
        // enemy two times in three.
        int randomSpawn = Random.Range(0,3);

        if(randomSpawn == 0)
        {
            SpawnOrb();
        }else if (randomSpawn <=2)
        {
            SpawnEnemy();
        }
        
    }
           
    /// <summary>
    /// Subtracts one because the first neighbour added is already one step; for example 2 steps
    /// gives FindNeighbours depth 1, which records every two-location path.
    /// </summary>
    void FindMoveableLocations(int checkingSteps, BoardLocation bl, bool moveClockwise)
    {
        FindNeighbours(bl, checkingSteps - 1, moveClockwise);

        
       

    }

   
    /// <summary>
    /// Depth-first search: at depth 0 every neighbour completes a path that is copied into
    /// movableLocationPaths, otherwise it recurses one level lower. The path count is the product
    /// of branch counts, and the start location itself is not included in any path.
    /// </summary>
    void FindNeighbours(BoardLocation bl, int checkingSteps, bool moveClockwise)
    {
        checkedLocations.Add(bl);

        if(moveClockwise)
        {
            foreach (BoardLocation neighbour in bl.boardLocationNeighbours)
            {
               
                if (checkingSteps == 0)
                {
                    tempMoveableLocations.Add(neighbour);
                    // The path object copies the list, so the RemoveAt that follows does not
                    // change the stored path.
                    movableLocationPaths.Add(new moveableLocatonPath(tempMoveableLocations));
                    tempMoveableLocations.RemoveAt(tempMoveableLocations.Count - 1);


                }
                else
                {
                    

                    tempMoveableLocations.Add(neighbour);
                    FindNeighbours(neighbour, checkingSteps - 1, moveClockwise);
                    tempMoveableLocations.RemoveAt(tempMoveableLocations.Count - 1);

                }
            }
            
        }
        else
        {
            foreach (BoardLocation neighbour in bl.boardLocationPrevious)
            {

                if (checkingSteps == 0)
                {
                    tempMoveableLocations.Add(neighbour);
                    movableLocationPaths.Add(new moveableLocatonPath(tempMoveableLocations));
                    tempMoveableLocations.RemoveAt(tempMoveableLocations.Count - 1);


                }
                else
                {

                    tempMoveableLocations.Add(neighbour);
                    FindNeighbours(neighbour, checkingSteps - 1, moveClockwise);
                    tempMoveableLocations.RemoveAt(tempMoveableLocations.Count - 1);

                }
            }
        }
        


    }

    /// <summary>
    /// One candidate route: the locations to visit in order, with the destination last.
    /// </summary>
    [System.Serializable]
    public class moveableLocatonPath
    {
        public List <BoardLocation> boardLocation = new List<BoardLocation>();

        public moveableLocatonPath(List<BoardLocation> bl)
        {
            foreach (BoardLocation location in bl)
            {
                boardLocation.Add(location);
            }
        }

    }



    public enum state
    {
        rolling,
        moving,
        finishedmoving,
        waiting,
        waitingforselection,
        enemyrolling,
        enemymoving,
        finishedenemyMove,
        bossrolling,
        bossmoving,
        bossattack

    }

    /// <summary>
    /// Moves each die back to the spawn point with the same index before rolling it, so
    /// diceSpawnList needs at least as many entries as diceList.
    /// </summary>
    public void StartTurn(int numberOfDiceRolled)
    {
        
        numberOfDiceToWaitFor = numberOfDiceRolled;
        diceRollsReturned = 0;
        totalRolled = 0;
        for (int i = 0 ; i < diceList.Count ; i++)
        {
            diceList[i].transform.position = diceSpawnList[i].transform.position;
            diceList[i].GetComponent<Dice>().rollDice();
        }

        diceRolled = true;
    }

    /// <summary>
    /// Called once per die; any diceNumber other than 1 is treated as the second die. Each call
    /// raises diceRollsReturned, which Update compares against numberOfDiceToWaitFor.
    /// </summary>
    public void GetDiceRoll (int resultRolled, int diceNumber)
    {
        totalRolled += resultRolled;
        diceRollsReturned++;
        
        if(diceNumber == 1)
        {
            diceOneValue = resultRolled;
            diceOneButton.GetComponentInChildren<Text>().text = resultRolled.ToString();
        }
        else
        {
            diceTwoValue = resultRolled;
            diceTwoButton.GetComponentInChildren<Text>().text = resultRolled.ToString();
        }
    }


    /// <summary>
    /// Allows at most OrbCountMax orbs on the board at once; when that many already exist, an enemy
    /// spawn is attempted instead.
    /// </summary>
    public void SpawnOrb()
    {
        if (OrbCount < OrbCountMax)
        {
            int randomSpawnLocation;
            int itsDead = 0;

            do
            {
                // Picks at most ten random spaces; after the tenth pick the loop stops and the
                // last pick is used whatever the condition says.
                randomSpawnLocation = Random.Range(0, boardSpaces.Count);
                itsDead++;

                if (itsDead >= 10)
                {
                    Debug.Log("dead");
                    break;
                }
            }
            while (boardSpaces[randomSpawnLocation].orb != null && (boardSpaces[randomSpawnLocation].occupiedBy != null && PlayerTolken.GetComponent<Player>().currentBoardLocation != boardSpaces[randomSpawnLocation].orb));






            BoardLocation bl = boardSpaces[randomSpawnLocation];

            // The orb is placed one unit above the space and recorded in both occupiedBy and orb.
            GameObject orbGO = Instantiate(orbPrefab, bl.transform.position + Vector3.up, Quaternion.identity);
            boardSpaces[randomSpawnLocation].occupiedBy = orbGO;
            bl.orb = orbGO;
            OrbCount++;



        }
        else
        {
            SpawnEnemy();
        }

    

        
    }


    /// <summary>
    /// Keeps at most three small enemies on the board, retrying up to ten random spaces to avoid
    /// other small enemies and the player; the last pick is kept if all ten fail.
    /// </summary>
    private void SpawnEnemy()
    {

        if (enemyList.Count < 3)
        {
            int randomSpawnLocation;
            int itsDead = 0;

            do
            {
                randomSpawnLocation = Random.Range(0, boardSpaces.Count);
                itsDead++;

                if (itsDead >= 10)
                {
                    Debug.Log("dead");
                    break;
                }
            }
            while (
                CheckEnemyOnBoardLocation(boardSpaces[randomSpawnLocation]) ||
                PlayerTolken.GetComponent<Player>().currentBoardLocation == boardSpaces[randomSpawnLocation]);






            BoardLocation bl = boardSpaces[randomSpawnLocation];

            GameObject enemyGO = Instantiate(smallEnemyPrefab, bl.transform.position + Vector3.up, Quaternion.identity);
            boardSpaces[randomSpawnLocation].occupiedBy = enemyGO;
            enemyList.Add(enemyGO);
            enemyGO.GetComponent<Enemy>().currentBoardLocation = bl;
        }


    }


    /// <summary>
    /// Checks only small enemies in enemyList, not the boss.
    /// </summary>
    private bool CheckEnemyOnBoardLocation(BoardLocation bl)
    {
        foreach (GameObject enemy in enemyList)
        {
            if(enemy.GetComponent<Enemy>().currentBoardLocation == bl)
            {
                return true;
            }
        }
        return false;
    }



    /// <summary>
    /// Places a Denial enemy on a random unoccupied space at ground height and adds it to
    /// enemyList, so it takes its turns as a small enemy.
    /// </summary>
    private void SpawnDenial()
    {
        int randomSpawnLocation;
        int itsDead = 0;

        do
        {
            randomSpawnLocation = Random.Range(0, boardSpaces.Count);
            itsDead++;

            if(itsDead >= 10)
            {
                Debug.Log("dead");
                break;
            }
        }
        while (boardSpaces[randomSpawnLocation].occupiedBy != null);



        BoardLocation bl = boardSpaces[randomSpawnLocation];

        GameObject enemyGO = Instantiate(denialEnemyPrefab, bl.transform.position, Quaternion.identity);
        boardSpaces[randomSpawnLocation].occupiedBy = enemyGO;
        enemyList.Add(enemyGO);
        enemyGO.GetComponent<Enemy>().currentBoardLocation = bl;

    }

    /// <summary>
    /// The ref parameters let one method fill whichever boss field and spawn flag is passed in.
    /// Resetting orbPickupCounter means each boss is killed by counting orb pickups made after it
    /// spawned.
    /// </summary>
    private void SpawnBoss(GameObject Boss, ref GameObject gameGO, ref bool bossBool)
    {
        bossBool = true;
        orbPickupCounter = 0;
        int randomSpawnLocation;
        int itsDead = 0;

        do
        {
            randomSpawnLocation = Random.Range(0, boardSpaces.Count);
            itsDead++;

            if (itsDead >= 10)
            {
                Debug.Log("dead");
                break;
            }
        }
        while (boardSpaces[randomSpawnLocation].occupiedBy != null);



        BoardLocation bl = boardSpaces[randomSpawnLocation];

        GameObject enemyGO = Instantiate(Boss, bl.transform.position, Quaternion.identity);
        boardSpaces[randomSpawnLocation].occupiedBy = enemyGO;
        gameGO = enemyGO;
        // currentBoss always points at the most recently spawned boss, which PickupOrb and the
        // damage checks use.
        gameGO.GetComponent<Enemy>().currentBoardLocation = boardSpaces[randomSpawnLocation];
        enemyGO.GetComponent<Enemy>().currentBoardLocation = bl;
        currentBoss = enemyGO;

    }


    void MoveTolken(GameObject Token, int creatureType) // creatureType.1 = player, creatureType.2 = small enemy, creatureType.3 = bossenemy
    {

        // The player walks with an animation and turns its sprite to face the x direction of the
        // next location.
        if(creatureType == 1)
        {
            Token.gameObject.GetComponentInChildren<Animator>().SetBool("Walking", true);

            Vector3 pos = Token.transform.position;
            if (pos.x < movableLocationPaths[pathChosen].boardLocation[moveCounter].transform.position.x)
            {
                Token.gameObject.GetComponentInChildren<SpriteRenderer>().flipX = true;
            }
            else {
                Token.gameObject.GetComponentInChildren<SpriteRenderer>().flipX = false;
            }
            
        }
        
        
        
        // Moves at 5 units per second toward a point one unit above the target location, matching
        // the height at which tokens are spawned.
        Token.transform.position = Vector3.MoveTowards(Token.transform.position, movableLocationPaths[pathChosen].boardLocation[moveCounter].transform.position + Vector3.up, 5.0f * Time.deltaTime);

        // Counts as arrived within 0.03 units, then takes the next location on the following
        // frames.
        if (Vector3.Distance(Token.transform.position , movableLocationPaths[pathChosen].boardLocation[moveCounter].transform.position +  Vector3.up) < 0.03f)
        {
            BoardLocation previousLocation = currentPlayerBoardLocation;
            // currentPlayerBoardLocation holds the location just reached by whichever token is
            // moving, not only the player.
            currentPlayerBoardLocation = movableLocationPaths[pathChosen].boardLocation[moveCounter];
            moveCounter++;
            
            if (moveCounter >= movableLocationPaths[pathChosen].boardLocation.Count)
            {
                // The next state is chosen from gameState rather than creatureType: moving leads
                // to the enemy phase, enemymoving to the next enemy, and anything else to
                // bossattack.
                if(gameState == state.moving)
                {
                   
                    gameState = state.finishedmoving;
                    // An orb is collected only at the end of the player's path, not when passing
                    // over it.
                    if(currentPlayerBoardLocation.orb)
                    {
                        PickupOrb(currentPlayerBoardLocation);
                    }
                    
                    
                }
                else if (gameState == state.enemymoving)
                {
                    
                    gameState = state.finishedenemyMove;
                    
                }else
                {
                    gameState = state.bossattack;
                    
                }

                   hasRolled = false;
                

                // Clears shared path state before the next search; highlights are hidden before
                // movableLocationPaths is replaced so the colours are restored on the right
                // locations.
                checkedLocations = new List<BoardLocation>();
                checkedLocations.Add(previousLocation);
                moveCounter = 0;
                hidemoveableLocations();

                movableLocationPaths = new List<moveableLocatonPath>();

                if (creatureType == 2)
                {
                    
                    Token.GetComponent<Enemy>().currentBoardLocation = currentPlayerBoardLocation;

                    // An enemy that ends its step on the player's location deals its
                    // attackStrength as negative life.
                    if (Token.GetComponent<Enemy>().currentBoardLocation == PlayerTolken.GetComponent<Player>().currentBoardLocation)
                    {
                        
                        float enemyAttack = -Token.GetComponent<Enemy>().attackStrength;
                        PlayerTolken.GetComponent<Player>().GiveTakeLife(enemyAttack);
                    }
                }
                else if (creatureType == 1)
                {
                    
                    Token.GetComponent<Player>().currentBoardLocation = currentPlayerBoardLocation;

                    Debug.Log("checking if enemy is here");
                    //Check if enemy is at current location, if so minus player life
                    foreach (GameObject bunny in enemyList)
                    {
                        if (bunny.GetComponent<Enemy>().currentBoardLocation == currentPlayerBoardLocation)
                        {
                            Debug.Log("enemy is here");
                            float enemyAttack = -bunny.GetComponent<Enemy>().attackStrength;
                            PlayerTolken.GetComponent<Player>().GiveTakeLife(enemyAttack);
                        }
                    }
                    //Check if boss is here, if so minus player life
                    if (currentBoss && currentBoss.GetComponent<Enemy>().currentBoardLocation == currentPlayerBoardLocation)
                    {
                        float enemyAttack = -currentBoss.GetComponent<Enemy>().attackStrength;
                        PlayerTolken.GetComponent<Player>().GiveTakeLife(enemyAttack);
                    }

                    Token.gameObject.GetComponentInChildren<Animator>().SetBool("Walking", false);

                }
                else
                {
                    // Both the boss reference and the moving token are updated with the new
                    // location.
                    currentBoss.GetComponent<Enemy>().currentBoardLocation = currentPlayerBoardLocation;
                    Token.GetComponent<Enemy>().currentBoardLocation = currentPlayerBoardLocation;

                    if (currentPlayerBoardLocation == PlayerTolken.GetComponent<Player>().currentBoardLocation)
                    {
                        
                        float enemyAttack = -currentBoss.GetComponent<Enemy>().attackStrength;
                        PlayerTolken.GetComponent<Player>().GiveTakeLife(enemyAttack);
                    }
                }

             }else if (creatureType == 3 && Token == angerGO && currentPlayerBoardLocation == PlayerTolken.GetComponent<Player>().currentBoardLocation)
            {
                float enemyAttack = -currentBoss.GetComponent<Enemy>().attackStrength;
                PlayerTolken.GetComponent<Player>().GiveTakeLife(enemyAttack);
            }
        }
    }





    
    /// <summary>
    /// Kills the first living boss in the chain Denial, Anger, Bargaining, Depression, spawns the
    /// next one, and hides one rock pile; killing Depression only logs the win.
    /// </summary>
    private void KillBoss()
    {
        if(spawnDenial && !killedDenial)
        {
            Destroy(denialGO);
            killedDenial = true;
            SpawnBoss(angerEnemyPrefab, ref angerGO, ref spawnAnger);
            RockPile1.SetActive(false);
        }
        else if (spawnAnger && !killedAnger)
        {
            Destroy(angerGO);
            killedAnger = true;
            SpawnBoss(barganingEnemyPrefab, ref barganingGO, ref spawnBarganing);
            RockPile2.SetActive(false);
        }
        else if (spawnBarganing && !killedbarganing)
        {
            Destroy(barganingGO);
            killedbarganing = true;
            SpawnBoss(depressionEnemyPrefab, ref depressionGO, ref spawnDepression);
            RockPile3.SetActive(false);
        }
        else if (spawnDepression && !killedDepression)
        {
            Destroy(depressionGO);
            killedDepression = true;
            Debug.Log("you're Winner");
        }


    }

    /// <summary>
    /// Frees one orb slot and counts the pickup toward the boss thresholds.
    /// </summary>
    private void PickupOrb(BoardLocation orbLocation)
    {
        OrbCount--;
        orbPickupCounter++;

        // Strictly greater than, so with orbsNeededToStartBosses set to 3 the fourth pickup
        // shatters the orb and spawns Denial; this happens only once because of hasOrbBroken.
        if(orbPickupCounter > orbsNeededToStartBosses && !hasOrbBroken)
        {
            hasOrbBroken = true;
            // Uses the orb's position before it is destroyed below.
            Instantiate(shatteredSphere, orbLocation.orb.transform.position, Quaternion.identity);
            SpawnBoss(denialEnemyPrefab, ref denialGO, ref spawnDenial);
            spawnDenial = true;
        }

        // SpawnBoss resets orbPickupCounter, so a boss spawned just above is not killed by the
        // same pickup unless its orbsToKill is zero or less.
        if(currentBoss && orbPickupCounter >= currentBoss.GetComponent<Enemy>().orbsToKill)
        {
            KillBoss();
        }

        Destroy(orbLocation.orb);
        orbLocation.orb = null;
        Debug.Log(enemyList.Count);
        // Each pickup removes one random small enemy and then heals the player by 10.
        if (enemyList.Count > 0)
        {
            int rBunny = Random.Range(0, enemyList.Count);
            GameObject thisBunny = enemyList[rBunny];
            enemyList.Remove(thisBunny);
            Destroy(thisBunny);
            killedBunnies += 1;
        }
        PlayerTolken.GetComponent<Player>().GiveTakeLife(10);

        Debug.Log(enemyList.Count);


    }

    /// <summary>
    /// Any value other than 1 selects the second die. It finds every forward path of that length
    /// from the player, highlights their ends, and picks one at random before Update starts moving
    /// along it.
    /// </summary>
    public void SelectDiceRoll(int dice)
    {
        int diceValue = 0;
        
        if (dice == 1)
        {
            diceValue = diceOneValue;
        }
        else
        {
            diceValue = diceTwoValue;
        }
        
        diceTwoButton.interactable = false;
        diceOneButton.interactable = false;
        diceOneButton.GetComponentInChildren<Text>().text = string.Empty;
        diceTwoButton.GetComponentInChildren<Text>().text = string.Empty;
        gameState = state.moving;
        

        FindMoveableLocations(diceValue, PlayerTolken.GetComponent<Player>().currentBoardLocation, true);
        showmoveableLocations();
        pathChosen = Random.Range(0, movableLocationPaths.Count);

    }

}
