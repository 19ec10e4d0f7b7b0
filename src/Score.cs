/*
 * Keeps a running score and writes it to both the in-game and game-over text each time points are
 * added.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public static Score s_Instance;
    public Text m_Text;
    public Text m_GameOverText;

    public int m_Score;

    void Start()
    {
        s_Instance = this;
    }

    public void AddScore(int score)
    {
        m_Score += score;
        m_Text.text = m_Score.ToString();
        m_GameOverText.text = m_Score.ToString();
    }
}
