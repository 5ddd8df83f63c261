/*
 * Loads three comma-separated tables from Resources at Awake, one row per line, and keeps them as
 * jagged arrays for other scripts. It also copies column 1 of every idiom row and column 0 of
 * every animal row into the static idioms and animals lists, so those lists match their tables row
 * for row.
 */
using UnityEngine;

public class Data : MonoSingleton<Data> {
    public static string[] idioms;//所有成语
    public static string[] animals;//动物图片的名字

    public string[][] Array;//成语：关卡，成语，拼音，解释，出处
    public string[][] HeadArray;//名人：关卡，名字，介绍，提示
    public string[][] AnimalArray;//动物：图片，名字，拼音，介绍

    protected override void Awake()
    {
        base.Awake();
        Array = load("data/idiom");
        HeadArray = load("data/head");
        AnimalArray = load("data/animal");
        idioms = new string[Array.Length];
        for (int i = 0; i < Array.Length; i++)
        {
            idioms[i] = Array[i][1];
        }
        animals = new string[AnimalArray.Length];
        for (int i = 0; i < AnimalArray.Length; i++)
        {
            animals[i] = AnimalArray[i][0];
        }
    }

    //一行一关，字段用逗号分开
    string[][] load(string path)
    {
        // Trimming the whole text first keeps a trailing newline from making an empty last row;
        // trimming each line removes a carriage return left by Windows line endings.
        string[] lines = ((TextAsset)Resources.Load(path, typeof(TextAsset))).text.Trim().Split('\n');
        string[][] rows = new string[lines.Length][];
        for (int i = 0; i < lines.Length; i++)
        {
            rows[i] = lines[i].Trim().Split(',');
        }
        return rows;
    }

    public Sprite getSpriteByName(string name)
    {
        return (Sprite)Resources.Load("picture/" + name, typeof(Sprite));
    }
}
