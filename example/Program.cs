/*
 * Drives the game from standard input. Main loads the scene named by the first argument, then
 * turns each input line into one action or report until input ends or Engine.quit is set. Every
 * action but type goes through Scene or Engine and ends by running at least one frame, so Update,
 * coroutines and OnGUI react before the next line is read. Ratings and Heading call the game's
 * classes directly, and Show prints what is active after those frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: loads a scene (Game, or SampleScene [width height] for the ad test screen) and reads
/// one command a line from standard input. Type "help" for the commands.
/// </summary>
public static class Program
{
    const string HELP = @"tap NAME | double NAME | type TEXT | wait SECONDS | back | pause | resume
finish | close (the ad on screen) | press X Y (GUI buttons) | show | ratings NAME:SCORE ...
heading TAG SIZE [margin=TOP,RIGHT,BOTTOM,LEFT] TEXT | quit";

    public static void Main(string[] args)
    {
        // Width and height are only read when both are given, as in "SampleScene 800 600"; with
        // only two arguments the size stays at the Screen defaults.
        if (args.Length > 2)
        {
            Screen.width = int.Parse(args[1]);
            Screen.height = int.Parse(args[2]);
        }
        Scene.Load(args.Length > 0 ? args[0] : Scene.GAME);

        string line;
        // Application.Quit sets Engine.quit, so the loop also stops after a frame in which a
        // script quits.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // rest is everything after the command word, so "tap   playButton " gives "playButton"
            // and "type Ann Lee" keeps its inner space.
            string rest = line.Trim().Substring(words[0].Length).Trim();
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "tap": case "double": if (!Scene.Tap(rest, words[0] == "double")) Console.WriteLine(rest + " is not shown"); break;
                case "type": if (!Scene.Type(rest)) Console.WriteLine("no text box is shown"); break;
                // Engine.Wait rounds to whole frames of 0.02 seconds, so "wait 1" runs 50 frames.
                case "wait": Engine.Wait(float.Parse(rest)); break;
                case "back": Engine.Press(KeyCode.Escape); break;
                // The frame after the pause message lets Update react to whatever
                // OnApplicationPause changed.
                case "pause": Engine.Pause(true); Engine.Frame(); break;
                case "resume": Engine.Pause(false); Engine.Frame(); break;
                // Finish reports completion only for a rewarded video on screen, then closes it
                // the same way close does.
                case "finish": Chartboost.Finish(); Engine.Frame(); break;
                case "close": Chartboost.Close(); Engine.Frame(); break;
                // The pointer lasts for this one frame, during which every GUI.Button drawn under
                // it returns true.
                case "press": Engine.Point(float.Parse(words[1]), float.Parse(words[2])); break;
                case "ratings": Ratings(words.Skip(1)); break;
                case "heading": Heading(words); break;
                case "show": Show(); break;
                case "quit": return;
                default: Console.WriteLine(HELP); break;
            }
        }
    }

    /// <summary>Hands a leaderboard list to the menu, as the leaderboard service would, and fills
    /// the twelve score slots from it.</summary>
    static void Ratings(IEnumerable<string> entries)
    {
        // Each entry is NAME:SCORE, so "ann:12" becomes a ScoreEntry for ann with score 12.
        var list = entries.Select(e => e.Split(':')).Select(e => new ScoreEntry(e[0], int.Parse(e[1]))).ToList();
        // Needs the Game scene: First searches every object, shown or not, and throws when no
        // MainMenuControl exists.
        Engine.objects.Select(o => o.GetComponent<MainMenuControl>()).First(m => m != null).OnRatingsListReceived(list);
        // Slots beyond the list keep what they held; entries beyond the slot count are dropped.
        for (int i = 0; i < list.Count && i < ScoreContainer._scoreList.Length; i++)
        {
            ScoreContainer._scoreList[i] = new ScoreCard();
            ScoreContainer._scoreList[i].SetScoreCard(list[i].playerName, list[i].score.ToString());
        }
        // The score is printed only when the list fills every slot.
        if (list.Count >= ScoreContainer._scoreList.Length) ScoreContainer.printScore();
    }

    /// <summary>Lays a heading tag out through dfMarkupTagHeading.</summary>
    static void Heading(string[] words)
    {
        // words[1] is the tag name and words[2] the font size; the text starts at words[3], or at
        // words[4] when words[3] is "margin=TOP,RIGHT,BOTTOM,LEFT".
        var tag = new dfMarkupTag(words[1]);
        int first = 3;
        if (words.Length > 3 && words[3].StartsWith("margin="))
        {
            // Substring(7) drops "margin=", so "margin=1,2,3,4" stores "1,2,3,4".
            tag.Attributes.Add(new dfMarkupAttribute("margin", words[3].Substring(7)));
            first = 4;
        }
        tag.ChildNodes.Add(new dfMarkupString(string.Join(" ", words.Skip(first))));
        var container = new dfMarkupBox(null, dfMarkupDisplayType.block, new dfMarkupStyle());
        new dfMarkupTagHeading(tag).PerformLayout(container, new dfMarkupStyle { FontSize = int.Parse(words[2]) });
        container.FitToContents();
        // The first child of the container is the box the layout added; the container, fitted
        // around it, gives the size with margins.
        var box = container.Children[0];
        Console.WriteLine("font size {0}, {1}, {2}; margins {3}; box {4} x {5}; with margins {6} x {7}",
            box.Style.FontSize, box.Style.FontStyle, box.Style.Align, box.Margins, box.Width, box.Height, container.Width, container.Height);
    }

    static void Show()
    {
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var control = o.GetComponent<dfControl>();
            var lives = o.GetComponent<LivesUIControl>();
            // Roots print unindented as headers; children are indented, and the first matching
            // kind below decides the line.
            if (o.transform.parent == null)
                Console.WriteLine(o.name);
            else if (control is dfLabel label)
                Console.WriteLine("  " + o.name + ": \"" + label.Text + "\"");
            else if (control is dfTextbox box)
                Console.WriteLine("  " + o.name + ": \"" + box.Text + "\"");
            else if (control is dfButton button)
                Console.WriteLine("  [" + o.name + "] " + button.Text);
            else if (control is dfSlicedSprite sprite)
                Console.WriteLine("  " + o.name + ": fill " + sprite.FillAmount.ToString("0.00") + ", " + sprite.Color);
            else if (lives != null)
                Console.WriteLine("  lives: " + string.Concat(lives.livesTransforms.Select(t => t.GetChild(0).gameObject.activeSelf ? "o" : ".")));
        }
        // Holds only the buttons OnGUI drew in the last frame; newlines are flattened so each
        // button stays on one line.
        foreach (var button in GUI.drawn)
            Console.WriteLine("  GUI button " + button.Key + ": " + button.Value.Replace("\n", " "));
        Console.WriteLine("ad on screen: " + (Chartboost.OnScreen ?? "none") + "; high score " + Consts._highScore + "; posted high score " + FBUser._fbUserHighScore);
    }
}
