/*
 * Runs the game as a console session. TestScene.Start builds and loads the scene, half a second of
 * frames runs, and a status line is printed. Each input line then becomes one command that feeds a
 * key, a click or a UI action to the engine and runs frames, and a fresh status line read from the
 * scene's managers follows. The loop ends at end of input or once Application.Quit sets
 * Engine.quit.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part of starting the game: loads TestScene, runs the frames and takes the
/// player's keys and clicks as typed commands, one a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// The click position is traced through the 800×600 camera at the origin with orthographic size
    /// 5: x = (800/800 − 1)·5·800/600 = 0 and y = (840/600 − 1)·5 = 2, which is the centre of the
    /// play button's 3×1 box.
    /// </summary>
    const string Commands = "commands: left, right (arrow keys), esc (Escape), click X Y (mouse at screen pixel X,Y; the play button is at 400 420), music, restart (UI buttons), wait S (seconds)";

    public static void Main()
    {
        TestScene.Start();
        Engine.Run(0.5f);
        Console.WriteLine(Status());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces do not change the word count. A blank
            // line gives no words, FirstOrDefault yields null, and the help line is printed.
            if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine(Commands);
                continue;
            }
            Console.WriteLine(Status());
        }
    }

    static bool Command(string[] words)
    {
        UIManager ui = UIManager.instance;
        // Every accepted command is followed by half a second of frames. Only wait replaces this,
        // through its out parameter.
        float seconds = 0.5f;
        switch (words.FirstOrDefault())
        {
            case "left" when words.Length == 1:
                // Press runs one frame with the key down, and the frames at the end of the method
                // follow it.
                Engine.Press(KeyCode.LeftArrow);
                break;
            case "right" when words.Length == 1:
                Engine.Press(KeyCode.RightArrow);
                break;
            case "esc" when words.Length == 1:
                Engine.Press(KeyCode.Escape);
                break;
            case "click" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                Engine.Click(x, y);
                break;
            case "music" when words.Length == 1:
                // The music buttons stand on the gameplay and game-over canvases.
                if (ui.musicButtonGameplay.gameObject.activeInHierarchy || ui.musicButtonGameOver.gameObject.activeInHierarchy)
                {
                    AudioManager.instance.SwitchAudio();
                }
                // With no music button shown nothing switches, but the command still counts as
                // accepted and frames still run.
                break;
            case "restart" when words.Length == 1:
                // The restart button stands on the game-over canvas.
                if (ui.gameOver.activeInHierarchy)
                {
                    ui.RestartGame();
                }
                break;
            // For example, wait 2 runs 2·60 = 120 frames; zero or a negative value runs none.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                break;
            default:
                // An unknown or malformed command runs no frames, and Main prints the help line
                // instead.
                return false;
        }
        Engine.Run(seconds);
        return true;
    }

    /// <summary>One line read from the scene.</summary>
    public static string Status()
    {
        UIManager ui = UIManager.instance;
        AudioManager am = AudioManager.instance;
        // The game-over canvas is checked first, so it wins when both canvases are active.
        string screen = ui.gameOver.activeSelf ? "game over" : ui.gameplayCanvas.activeSelf ? "gameplay" : "menu";
        string score = (ui.gameOver.activeSelf ? ui.score : ui.ScoreGamePlay).text;
        // While Timer.instance is null, "-" is shown in place of the time.
        string time = Timer.instance != null ? Timer.instance.currentTime.ToString("0.0", CultureInfo.InvariantCulture) : "-";
        string queue = FilaSacrificioManager.Instance != null
            ? string.Join(" ", FilaSacrificioManager.Instance.ProximosSacrificios.Cast<VulcaoManager.Sacrificios>().Select(s => s == VulcaoManager.Sacrificios.TriboEsquerda ? "left" : "right"))
            : "-";
        string music = string.Join(" ", new[] { am.intro, am.lowIntensity, am.mediumIntensity, am.highIntensity, am.gameOver }
            .Where(s => s.isPlaying && !s.mute).Select(s => s.gameObject.name));
        // Only non-null entries are counted, so destroyed members, which compare equal to null,
        // are left out of each line's count.
        return $"{screen} | tap hint {(ui.tapUI.activeSelf ? "shown" : "hidden")} | score {score} | time {time} | next {queue}"
            + $" | lines {GameManager.Instance.ListaEsquerda.Count(p => p != null)} {GameManager.Instance.ListaDireita.Count(p => p != null)}"
            + $" | in the air {GameObject.FindGameObjectsWithTag("Cuspido").Length} | music {music} | volume {AudioListener.volume}"
            + $" | button {ui.musicButtonGameplay.sprite.name} | face {VulcaoManager.Instance.GetComponent<SpriteRenderer>().sprite.name} | {ui.topScore.text}";
    }
}
