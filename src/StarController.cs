/*
 * Shows a 0 to 5 star rating on five child objects. The score comes from PlayerPrefs per wicket
 * count, or live from GameManager when b_animatedStars is set, and is graded against that wicket
 * count's threshold table.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarController : MonoBehaviour
{
    public int num_wickets;
    private int stars_achieved;
    private int[] tempArray;
    public Sprite emptyStarSprite;
    public bool b_animatedStars = false;

    // Start is called before the first frame update
    void Start()
    {
        if (b_animatedStars)
            num_wickets = GameManager._obj.WICKETS_SELECTED;

        // Any wicket count other than 1, 3 or 5 keeps this array of zeros, so every nonzero score
        // gets five stars.
        tempArray = new int[5];
        stars_achieved = GetStarCount();

        for(int i = 0; i < 5; i++)
        {
            // The first stars_achieved children are switched on; the rest stay as they are but get
            // the empty star sprite on every Image.
            if(i <= stars_achieved - 1)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                Image[] starLists = transform.GetChild(i).gameObject.GetComponentsInChildren<Image>();
                foreach(Image star in starLists)
                {
                    star.sprite = emptyStarSprite;
                }
            }
        }
    }

    private int GetStarCount()
    {
        int scoreSelected = 0;
        if (!b_animatedStars)
        {
            scoreSelected = PlayerPrefs.GetInt("wickets_" + num_wickets);
        }
        else
        {
            scoreSelected = GameManager._obj.GAME_SCORE;
        }

        if (num_wickets == 1)
        {
            tempArray = GameManager._obj.WICKET_STAR_1;
        }
        else if (num_wickets == 3)
        {
            tempArray = GameManager._obj.WICKET_STAR_3;
        }
        else if (num_wickets == 5)
        {
            tempArray = GameManager._obj.WICKET_STAR_5;
        }

        int stars = 1;
        // The last threshold the score reaches wins. With thresholds 10, 20, 30, 40, 50, a score
        // of 25 gives 2 stars, and a score of 5 still keeps the starting 1 unless it is exactly 0.
        for (int i = 0; i < 5; i++)
        {
            if (scoreSelected >= tempArray[i])
            {
                stars = i + 1;
            }
        }

        if (stars > 5)
        {
            stars = 5;
        }

        if (scoreSelected == 0)
        {
            stars = 0;
        }

        return stars;
    }
}
