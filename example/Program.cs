// The start: does what the Unity editor and player would. It builds the game's scene with blank
// placeholder art and sound, then plays it from typed commands and prints what the screen shows.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Drops the objects of any earlier scene and builds the game's scene, as Unity would load it.
    /// </summary>
    public static GameController Load()
    {
        Engine.Clear();
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Toucher").AddComponent<Toucher>();
        new GameObject("MyPocket").AddComponent<MyPocket>();
        SoundController sound = new GameObject("SoundController").AddComponent<SoundController>();
        sound.ArrAudio = new[] { new AudioClip { name = "Tap" } };
        sound.BackGroudAudio = sound.gameObject.AddComponent<AudioSource>();
        sound.AudioController = sound.gameObject.AddComponent<AudioSource>();

        GameObject heartObject = new GameObject("Heart");
        HeartMove heart = heartObject.AddComponent<HeartMove>();
        heartObject.AddComponent<CircleCollider2D>();
        SpriteRenderer renderer = heartObject.AddComponent<SpriteRenderer>();
        typeof(HeartMove).GetField("_Spriterender", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(heart, renderer);
        heart.HeartStyle = Enumerable.Range(0, 6).Select(i => new Sprite { name = "skin " + i }).ToArray();
        renderer.sprite = heart.HeartStyle[0];
        heart.NextBut = new GameObject("Next").AddComponent<Button>();
        heart.PreBut = new GameObject("Previous").AddComponent<Button>();
        heart.StartText = NewText("StartText", "Start");

        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.MyHeart = heart;
        game.Score = NewText("Score", "0");
        game.TimeText = NewText("Time", "");
        game.Tutorial = NewText("Tutorial", "");
        game.Steal = NewText("Steal", "Steal");
        game.MyheartText = NewText("MyheartText", "My heart");
        game.NowScore = NewText("NowScore", "");
        game.BestScore = NewText("BestScore", "");
        return game;
    }

    private static Text NewText(string name, string text)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Prints one line of what the screen shows: the active texts, the skin buttons and the heart.
    /// </summary>
    private static void Show(GameController game)
    {
        HeartMove heart = game.MyHeart;
        Component[] parts = { game.Score, game.TimeText, game.Steal, game.MyheartText, heart.StartText, game.NowScore, game.BestScore, heart.PreBut, heart.NextBut };
        Vector3 at = heart.transform.position;
        Console.WriteLine(string.Join(" | ", parts.Where(p => p.gameObject.activeSelf).Select(p => p.gameObject.name + (p is Text t ? ": " + t.text : "")))
            + $" | heart: {heart.GetComponent<SpriteRenderer>().sprite.name} at ({at.x:0.##}, {at.y:0.##})");
    }

    public static void Main()
    {
        GameController game = Load();
        Engine.Frame(0.02f);
        Show(game);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float x = 0, y = 0;
            Button button = line.Trim() switch { "next" => game.MyHeart.NextBut, "prev" => game.MyHeart.PreBut, _ => null };
            if (button != null)
            {
                // A hidden button cannot be clicked, as on a screen.
                if (button.gameObject.activeSelf)
                {
                    button.onClick.Invoke();
                }
            }
            else if (word.FirstOrDefault() == "tap" && (word.Length == 1 || word.Length == 3 && float.TryParse(word[1], out x) && float.TryParse(word[2], out y)))
            {
                // Time passes after a tap, as a finger cannot tap inside the game's 0.2 s guard.
                Input.Press(word.Length == 1 ? game.MyHeart.transform.position : new Vector3(x, y, 0));
                Engine.Run(0.3f);
            }
            else if (word.Length == 2 && word[0] == "wait" && float.TryParse(word[1], out x))
            {
                Engine.Run(x);
            }
            else
            {
                Console.WriteLine("Commands: tap | tap X Y | next | prev | wait S");
                continue;
            }

            Show(game);
        }
    }
}
