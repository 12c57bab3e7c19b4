/*
 * Runs the robot shop, showing one robot model at a time and paging through them with wrap-around.
 * The chosen index is written to Constants.selectedSoldier for later scenes. Ownership and coins
 * live in PlayerPrefs. On first run, detected by the missing first soldier key, coins are set to
 * zero, the first soldier is marked owned and the next two are marked not owned. Browsing shows
 * Play for owned robots and Buy otherwise, Buy deducts the price when coins suffice, and Update
 * refreshes the coin and price labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class RobotSelection : MonoBehaviour {
    
    public GameObject[] Robots;

    public int[] RobotsPrices;
    
    /// <summary>
    /// Index of the robot on show; it starts at 0, so Start shows the first robot.
    /// </summary>
    private int counter;
    
    private bool fire;
    
    private int random;
    
    public Animation cameraAnim;
    
    public GameObject playButton;
    
    public GameObject buyButton; 
    
    public Text totalCashText;

    public Text priceText;
    void Start () 
    {

        for (int i = 0; i < Robots.Length; i++)
        {
            Robots[i].SetActive(false);
        }
        
        Robots[counter].SetActive(true);
        
        Constants.selectedSoldier = counter;
        
        if (!PlayerPrefs.HasKey(Constants.Soldier0))
        {
            PlayerPrefs.SetInt(Constants.totalCoins, 0);
            
            Debug.Log("pref set");

            PlayerPrefs.SetInt(Constants.Soldier0, 1);
            PlayerPrefs.SetInt(Constants.Soldier1, 0);
            PlayerPrefs.SetInt(Constants.Soldier2, 0);
        }
	
    }
    void Update()
    {
        totalCashText.text = "" + PlayerPrefs.GetInt(Constants.totalCoins);
        
        // The price is read by the stored index, so RobotsPrices needs one entry per robot.
        priceText.text = "" + RobotsPrices[Constants.selectedSoldier];


        if (fire == true)
        {
        }
    }
    
    public void FireCheckDown()
    {
        
        cameraAnim["RobotViewAnim"].speed = 1;
        
        cameraAnim.Play();
        
        fire = true;
        
    }
    
    /// <summary>
    /// Jumps the camera clip to its end and plays it backward, undoing FireCheckDown.
    /// </summary>
    public void FireCheckUp()
    {
        
        cameraAnim["RobotViewAnim"].speed = -1;
        
        cameraAnim["RobotViewAnim"].time = cameraAnim["RobotViewAnim"].length;

        cameraAnim.Play();
        
        fire = false;
    }
    public void NextRobot()
    {
        
        for (int i = 0; i < Robots.Length; i++)
            
            Robots[i].SetActive(false);
        
        // Wraps forward: with three robots, counter 2 goes to 0.
        if (counter < Robots.Length - 1)
            
            counter++;
        
        else
            
            counter = 0;
        
        Constants.selectedSoldier = counter;
        
        // The ownership key is "Soldier" plus the index, e.g. "Soldier1"; a missing key reads as
        // 0, so that robot counts as not owned.
        string key = "Soldier" + counter;


        if (PlayerPrefs.GetInt(key) == 1)
        {
            playButton.SetActive(true);
            buyButton.SetActive(false);
        }
        else
        {
            buyButton.SetActive(true);
            playButton.SetActive(false);
        }

        Robots[counter].SetActive(true);
    }
    
    public void PrevRobot()
    {
        
        for (int i = 0; i < Robots.Length; i++)
            
            Robots[i].SetActive(false);
        
        // Wraps backward: counter 0 goes to the last index.
        if (counter > 0)
            
            counter--;
        
        else
            
            counter = Robots.Length - 1;
        
        Debug.Log(counter);
        Constants.selectedSoldier = counter;
        
        Robots[counter].SetActive(true);
        string key = "Soldier" + counter;

        if (PlayerPrefs.GetInt(key) == 1)
        {
            playButton.SetActive(true);
            buyButton.SetActive(false);
        }
        else
        {
            buyButton.SetActive(true);
            playButton.SetActive(false);
        }
        Debug.Log(PlayerPrefs.GetInt(key) + "   :   " + key);
    }

    public void Play()
    {
        Application.LoadLevel("GamePlay");        
    }
    public void Buy()
    {
        // Example: a price of 500 with 700 coins buys the robot and leaves 200; with 400 coins
        // nothing changes and Buy stays visible.
        if (RobotsPrices[Constants.selectedSoldier] <= PlayerPrefs.GetInt(Constants.totalCoins))
        {
            string key = "Soldier" + counter;
            Debug.Log(Constants.selectedSoldier + "    :    " + key);
            PlayerPrefs.SetInt(key, 1);
            
            PlayerPrefs.SetInt(Constants.totalCoins, PlayerPrefs.GetInt(Constants.totalCoins) -
                RobotsPrices[Constants.selectedSoldier]);
            playButton.SetActive(true);
            buyButton.SetActive(false);
        }
    }



}
