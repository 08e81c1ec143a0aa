/*
 * Runs the bird shop and skin selection. Each bird's state is kept in PlayerPrefs as "Bird0" to
 * "Bird5": 0 not owned, 1 owned, 2 selected. indeks is the bird shown in the carousel; the arrow
 * methods wrap it within 0 to 5, and WhichOne buys or selects that bird depending on its state.
 * Select activates the matching bird object and feather sprite and demotes any other selected bird
 * to owned. LastSelected reapplies the stored choice at scene start. Switch refreshes the coin
 * label, button text, price, face and name after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinsManag : MonoBehaviour {



    public Text Coins;
    public Text Name;
    public Text Price;
    public Text BuyText;
    public GameManager gm;
    public GameObject Twarz;
    /// <summary>
    /// The carousel position, from 0 to 5. Cennik reads this field rather than a parameter, so
    /// prices always follow the bird currently shown.
    /// </summary>
    private int indeks;
    public Sprite TomPioro, ZoePioro, JackPioro, PinguinPioro, JohnnyPioro, LauraPioro;
    public GameObject Tom, Zoe, Jack, Pinguin, Johnny, Laura, Feathers;
    public Sprite TomTwarz, ZoeTwarz, JackTwarz, PinguinTwarz, JohnnyTwarz, LauraTwarz;

    // Use this for initialization
    void Start () {

        indeks = 0;
        Switch();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void IncreaseIndeks()
    {
        // Wraps forward, so 5 goes back to 0; DecreaseIndeks wraps 0 to 5 the same way.
        if(indeks < 5)
        {
            indeks++;
        }
        else
        {
            indeks = 0;
        }
        Switch();
    }
    public void DecreaseIndeks()
    {
        if(indeks > 0)
        {
            indeks--;
        }
        else
        {
            indeks = 5;
        }
        Switch();
    }
    public void WhichOne()
    {
        // State 2 (already selected) matches neither branch, so the button does nothing in that
        // case.
        if(PlayerPrefs.GetInt("Bird" + indeks) == 0)
        {
            Purchase(indeks);
        }
        else if(PlayerPrefs.GetInt("Bird" + indeks) == 1)
        {
            Select(indeks);
            Switch();
        }
    }

    public void LastSelected()
    {
        // Stops at the first bird marked 2. If none is marked, Select is not called and only the
        // display refreshes.
        for (int i = 0; i < 6; i++)
        {
            if (PlayerPrefs.GetInt("Bird" + i) == 2)
            {
                Select(i);
                break;
            }
        }
        Switch();
    }
    void Switch()
    {
        Coins.text = PlayerPrefs.GetInt("Coins") + " $";
        ButtonTextAndPrice(indeks);
        ChangeFaceAndName(indeks);
    }
    void ClearAll()
    {
        Tom.SetActive(false);
        Zoe.SetActive(false);
        Johnny.SetActive(false);
        Laura.SetActive(false);
        Pinguin.SetActive(false);
        Jack.SetActive(false);
        Feathers.GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, TomPioro);
    }
    void ButtonTextAndPrice(int index)
    {
        // Each state maps to one button text. A state outside 0 to 2 leaves the previous texts
        // unchanged.
        if(PlayerPrefs.GetInt("Bird" + index) == 0)
        {
            Price.text = Cennik() + " $";
            BuyText.text = "BUY";
        }
        else if(PlayerPrefs.GetInt("Bird" + index) == 1)
        {
            Price.text = " ";
            BuyText.text = "SELECT";
        }
        else if(PlayerPrefs.GetInt("Bird" + index) == 2)
        {
            Price.text = " ";
            BuyText.text = "SELECTED";
        }

    }
    void ChangeFaceAndName(int index)
    {
        switch (index)
        {
            // Here and in Select, the index order is Tom, Zoe, Johnny, Laura, Pinguin, Jack, which
            // differs from the order of the field declarations.
            case 0:
                Name.text = "Tom";
                Twarz.GetComponent<Image>().sprite = TomTwarz;
                break;
            case 1:
                Name.text = "Zoe";
                Twarz.GetComponent<Image>().sprite = ZoeTwarz;
                break;
            case 2:
                Name.text = "Johnny";
                Twarz.GetComponent<Image>().sprite = JohnnyTwarz;
                break;
            case 3:
                Name.text = "Laura";
                Twarz.GetComponent<Image>().sprite = LauraTwarz;
                break;
            case 4:
                Name.text = "Pinguin";
                Twarz.GetComponent<Image>().sprite = PinguinTwarz;
                break;
            case 5:
                Name.text = "Jack";
                Twarz.GetComponent<Image>().sprite = JackTwarz;
                break;
        }
    }
    void Purchase(int index)
    {
        int temp = PlayerPrefs.GetInt("Coins");
        // Buying needs coins at least equal to the price. For example, 160 coins buys the 150 bird
        // and leaves 10. The bird becomes owned (1) but is not selected.
        if(temp - Cennik() >= 0)
        {
            temp -= Cennik();
            PlayerPrefs.SetInt("Bird" + index, 1);
            PlayerPrefs.SetInt("Coins", temp);
            Switch();
        }
        else
        {
            Price.text = "Not enough money";
        }
    }
    /// <summary>
    /// Demotes every bird marked 2 to owned, so that after Select writes its own 2, at most one
    /// bird is selected.
    /// </summary>
    void ZamienPozostale()
    {
        for (int i = 0; i < 6; i++)
        {
            if (PlayerPrefs.GetInt("Bird" + i) == 2)
            {
                PlayerPrefs.SetInt("Bird" + i, 1);
            }
        }
    }
    void Select(int index)
    {
        // The order matters here. Demoting first and writing 2 last leaves only the chosen bird
        // selected, and ClearAll switches off all six bird objects before one is turned back on.
        ZamienPozostale();
        ClearAll();
        switch (index)
        {
            case 0:
                Tom.SetActive(true);
                Feathers.GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, TomPioro);
                break;
            case 1:
                Zoe.SetActive(true);
                Feathers.GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, ZoePioro);
                break;
            case 2:
                Johnny.SetActive(true);
                Feathers.GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, JohnnyPioro);
                break;
            case 3:
                Laura.SetActive(true);
                Feathers.GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, LauraPioro);
                break;
            case 4:
                Pinguin.SetActive(true);
                Feathers.GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, PinguinPioro);
                break;
            case 5:
                Jack.SetActive(true);
                Feathers.GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, JackPioro);
                break;
            default:
                break;
        }

        PlayerPrefs.SetInt("Bird" + index, 2);
    }
    int Cennik()
    {
        // Prices are keyed on indeks rather than on Purchase's index argument; the two are equal
        // because WhichOne passes indeks.
        switch (indeks)
        {
            case 0:
                return 0;
            case 1: 
                return 150;
            case 2:
                return 300;
            case 3:
                return 600;
            case 4:
                return 2000;
            case 5:
                return 4000;
            default: 
                return 999999;
        }
    }

}
