using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene and the log are the process's own, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Writes the data files to a new temp folder and starts the player's scene on them, with the log
/// caught.
/// </summary>
public class Play
{
    public const string ScatDat = "180, 0.003\n12\n24.305\n60000\n83781\n0.5\n0.5\n3\n300\n30, 60, 1\n0, 90, 1\n";

    /// <summary>
    /// Version 2.8, 3 defect elements, x 0..20, y 0..10; layer 1: 5 cells of 2 x 2 x 2 with 2 atoms
    /// and a 0.5 buffer; layer 2: 1 cell of 4 x 4 x 3.
    /// </summary>
    public const string ScatSt = "2.8\ntitle\n570\n-\n8.0e22\n1\n3\n14\n8\n1\n-\n0 20\n0 10\n-\n-\n-\n2\n-\n"
        + "1 5\n2\n2\n2\n0 0\n0 1\n0 1\n0 1\n2\natom\natom\n-\n0.5\n-\n"
        + "2 1\n4\n4\n3\n0 0\n0 1\n0 1\n0 1\n0\n";

    /// <summary>
    /// C at (0, 0, 0), O at (2, 0, 0) bonded to it, and an element the colour table lacks at (0, 4, 2).
    /// </summary>
    public const string Pdb =
        "ATOM      1 C    MOL A   1       0.000   0.000   0.000\n" +
        "ATOM      2 O    MOL A   1       2.000   0.000   0.000\n" +
        "ATOM      3 Xx   MOL A   1       0.000   4.000   2.000\n" +
        "CONECT    1    2\n";

    public readonly string folder = Directory.CreateTempSubdirectory().FullName;
    public readonly StringWriter log = new StringWriter();
    public readonly PlayerScene scene;

    /// <summary>
    /// A null file is left out of the folder.
    /// </summary>
    public Play(string scatDat = ScatDat, string scatSt = ScatSt, string pdb = Pdb)
    {
        Write("scat.dat", scatDat);
        Write("scat_st.dat", scatSt);
        Write("scat_st.pdb", pdb);
        Console.SetOut(log);
        scene = new PlayerScene(folder);
    }

    /// <summary>
    /// Starts the scene on the default files under a culture whose decimal mark is a comma and whose
    /// group mark is a period.
    /// </summary>
    public static Play CommaDecimals()
    {
        var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        culture.NumberFormat.NumberDecimalSeparator = ",";
        culture.NumberFormat.NumberGroupSeparator = ".";
        var before = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = culture;
        try
        {
            return new Play();
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
        }
    }

    public void Write(string name, string text)
    {
        if (text != null)
        {
            File.WriteAllText(Path.Combine(folder, name), text);
        }
    }

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static Transform[] Children(string parent, string name)
    {
        var transform = GameObject.Find(parent).transform;
        return Enumerable.Range(0, transform.childCount).Select(transform.GetChild).Where(c => c.gameObject.name == name).ToArray();
    }

    public static Color ColorOf(Transform transform) => transform.GetComponent<Renderer>().material.color;
}
