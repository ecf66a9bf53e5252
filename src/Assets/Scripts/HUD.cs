/*
 * Shows the score and a full-screen black fade image, and switches scenes. fade sets the
 * direction: 1 clears the image, -1 darkens it, and 0 means the target alpha has been reached.
 * GameOver fades to black at half speed and then shows the end menu two seconds later. Other
 * scripts reach this object through singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class HUD : MonoBehaviour
{
    public static HUD singleton;
    [SerializeField]
    private Image fadeImage;
    [SerializeField]
    private TextMeshProUGUI scoreText;
    [SerializeField]
    private TextMeshProUGUI scoreFinalText;
    [SerializeField]
    private GameObject endGameMenu;
    [SerializeField]
    private float fadeSpeed = 1;
    private int score = 0;
    private int fade = 1;

    void Start()
    {
        singleton = this;
        // Starts fully opaque, so each scene opens by fading in from black.
        fadeImage.color = new Color(0, 0, 0, 1);

        scoreText.text = score.ToString();
        scoreFinalText.text = score.ToString();
    }

    void Update()
    {
        if(fade == 1 && fadeImage.color.a > 0)
        {
            fadeImage.color = new Color(0, 0, 0, fadeImage.color.a - fadeSpeed * Time.deltaTime);
        }
        else if (fade == -1 && fadeImage.color.a < 1)
        {
            fadeImage.color = new Color(0, 0, 0, fadeImage.color.a + fadeSpeed * Time.deltaTime);
        }
        else 
        {
            fade = 0;
        }
    }

    public void AddScore(int amount)
    {
        score += amount;
        scoreText.text = score.ToString();
        scoreFinalText.text = score.ToString();
    }

    public void FadeIn()
    {
        fade = -1;
    }

    public void FadeIn(float speed)
    {
        fadeSpeed = speed;
        fade = -1;
    }

    public void FadeOut()
    {
        fade = 1;
    }

    public void FadeOut(float speed)
    {
        fadeSpeed = speed;
        fade = 1;
    }

    public void GameOver()
    {
        FadeIn(0.5f);
        // Invoke finds the method by its name string, so renaming ShowEndGameMenu silently stops
        // the menu from appearing.
        Invoke("ShowEndGameMenu", 2);
    }

    private void ShowEndGameMenu()
    {
        endGameMenu.SetActive(true);
    }

    public void RestartGame()
    {
        // Reloads scene index 1, the same index that StartMenu.Play opens.
        SceneManager.LoadScene(1);
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene(0);
    }
}
