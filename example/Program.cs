using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the scenes at 60 frames a second, Title first, from typed lines: "SECONDS [NAME ...]"
/// holds the named inputs for that long, then prints what the screen shows.
/// </summary>
public static class Program
{
    static readonly string[] s_Names = { "Jump", "Fire1", "Fire2", "Return", "Escape", "JoystickButton6", "JoystickButton7", "Mouse" };
    static int s_Frames;

    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Title");

        string line;
        while((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds;
            if(words.Length == 0 || !float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)
                || seconds < 0.0f || !words.Skip(1).All(s_Names.Contains))
            {
                Console.WriteLine("cannot read: " + line);
                continue;
            }
            if(!Play(seconds, words.Skip(1).ToArray()))
            {
                Console.WriteLine("quit");
                return;
            }
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Holds the named inputs for the given time; false once the game has quit.
    /// </summary>
    public static bool Play(float seconds, params string[] names)
    {
        Input.Hold(names);
        for(int i = (int) Math.Round(seconds * 60.0f); i > 0 && !Application.s_Quit; i--)
        {
            if(names.Contains("Mouse"))
            {
                Input.mousePosition.x += 1.0f;
            }
            Engine.Step(1.0f / 60.0f);
            s_Frames++;
        }
        return !Application.s_Quit;
    }

    /// <summary>
    /// One line of what the screen shows, with the sounds played since the last one.
    /// </summary>
    public static string Screen()
    {
        string screen = string.Format(CultureInfo.InvariantCulture, "t={0:0.00} scene={1}", s_Frames / 60.0f, Engine.s_Scene);
        Bayonetta player = Engine.Live<Bayonetta>().FirstOrDefault();
        if(player != null)
        {
            screen += string.Format(CultureInfo.InvariantCulture,
                " player={0} y={1:0.000} wave={2} walkers={3} fliers={4} bullets={5} effects={6} score={7} gameover={8} bgm={9:0.00}",
                player.m_State, player.transform.position.y, Engine.Live<WaveManager>()[0].Wave,
                Engine.Live<Zako>().Count, Engine.Live<Tamogoro>().Count, Engine.Live<Bullet>().Count,
                Engine.Live<DeletingEffect>().Count, Engine.Live<Score>()[0].m_Text.text,
                player.m_GameOverUI.m_Triggers.Contains("GameOver") ? "yes" : "no", player.m_SoundManager.m_BGM.volume);
        }
        screen += " cursor=" + (Cursor.visible ? "shown" : "hidden") + " sounds=" + string.Join(",", AudioSource.s_Played);
        AudioSource.s_Played.Clear();
        return screen;
    }
}
