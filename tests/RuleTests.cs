/*
 * Builds a scene through Play over temp data files, then rewrites those files and rereads them or
 * feeds input, checking file parsing, layer stacking, camera limits and the atom model's colours.
 * Each test starts a fresh Play, and later steps within a test reuse that scene.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the scene rests on: reading the data files, the camera's limits and the atom model.
/// </summary>
public class RuleTests
{
    [Fact]
    public void ScatStDat_VersionsLayerIndexAndStacking()
    {
        // Before 2.8 there is no cutoff line: the count is on line 5 and the x range on line 10.
        var lines = Play.ScatSt.Split('\n').ToList();
        // Removing index 5 drops the cutoff value "1", which leaves the defect element count "3"
        // on that line.
        lines[0] = "2.7";
        lines.RemoveAt(5);
        var play = new Play(scatSt: string.Join("\n", lines));
        var st = GameObject.Find("ScatStData").GetComponent<scatstdata>();
        // With no cutoff line, the cutoff reads as 0 while the count and x range are still found.
        Assert.Equal((3, 0, 0f, 20f), (st.n_elem_for_defectCalc, st.cutoff_low_energy_stopping, st.xmin, st.xmax));

        play.Write("scat_st.dat", Play.ScatSt);
        // Rewriting the file and calling ReadScatStData rereads it without building a new scene;
        // the cutoff now comes back as 1 and y max as 10.
        st.ReadScatStData();
        Assert.Equal((3, 1, 0f, 20f, 10f), (st.n_elem_for_defectCalc, st.cutoff_low_energy_stopping, st.xmin, st.xmax, st.ymax));
        Assert.DoesNotContain("Something wrong", play.log.ToString());

        // Layer 2 starts after layer 1's 5 cells of 2 and the 0.5 gap, and is 3 deep.
        var quads = Play.Children("parentUnitCell", "Quad");
        // Layer 1 is 5 cells of depth 2, so it is 10 deep and its quad is centred at z 5.
        Assert.Equal(5f, quads[0].position.z);
        // Layer 2 begins at 10 + 0.5 = 10.5 and is 3 deep, so its centre is 10.5 + 1.5 = 12.
        Assert.Equal(10.5f + 1.5f, quads[1].position.z);

        // The second layer's header now gives index 3 instead of 2; the reader logs an error, yet
        // its cell depth is still stored as 3.
        play.Write("scat_st.dat", Play.ScatSt.Replace("\n2 1\n", "\n3 1\n"));
        st.ReadScatStData();
        Assert.Contains("Something wrong in scat_st.dat!", play.log.ToString());
        Assert.Equal(3f, st.zunit[1]);
    }

    [Fact]
    public void ScatDat_MissingLogsAndDrawsNoArrows()
    {
        // Without scat.dat no incident arrows are drawn at start, and clicking read only logs the
        // file's absence.
        var play = new Play(scatDat: null);
        Assert.Null(GameObject.Find("EmptyIncidentDirection"));
        play.scene.Input("click read");
        Assert.Contains("no scat.dat", play.log.ToString());
        Assert.Null(GameObject.Find("EmptyIncidentDirection"));
    }

    [Fact]
    public void Camera_UiStripIsIgnoredZoomIsClampedAndPhiFoldsBelowOrigin()
    {
        var play = new Play();
        var before = Camera.main.transform.position;
        // Both drags start inside the strips the camera ignores, one at x 940 and one at y 35, so
        // its position must not change.
        play.scene.Input("drag 4 2 940 300");
        play.scene.Input("drag 4 2 500 35");
        Assert.Equal(before, Camera.main.transform.position);
        UnityEngine.Input.mousePosition = new Vector3(500, 35, 0);
        UnityEngine.Input.axes["Mouse ScrollWheel"] = 1;
        // A wheel step over that strip during a frame leaves the size at 5.
        play.scene.Frame();
        Assert.Equal(5f, Camera.main.orthographicSize);

        // Forty steps of 0.5 would reach 25, so the size must stop at its upper limit of 20; the
        // steps down stop at 1.
        for (int i = 0; i < 40; i++)
        {
            play.scene.Input("scroll 1");
        }
        Assert.Equal(20f, Camera.main.orthographicSize);
        for (int i = 0; i < 40; i++)
        {
            play.scene.Input("scroll -1");
        }
        Assert.Equal(1f, Camera.main.orthographicSize);

        play.scene.Input("slider SliderTheta 90");
        play.scene.Input("slider SliderPhi 300");
        // Theta 90 with phi 300 must put the camera below the origin, and the text shows phi as
        // about 300 rather than as a negative angle.
        Assert.True(Camera.main.transform.position.y < GameObject.Find("Origin").transform.position.y);
        var phi = float.Parse(Regex.Match(Play.Text("TextAngle"), @"phi = (\S+)").Groups[1].Value);
        Assert.Equal(300f, phi, 0.5f);
    }

    [Fact]
    public void Pdb_BondHalvesTakeTheirAtomsColoursAndUnknownElementsAreRed()
    {
        new Play();
        var spheres = Play.Children("EmptyObject", "Sphere");
        var carbon = new Color(0.565f, 0.565f, 0.565f, 1.0f);
        var oxygen = new Color(1.0f, 0.051f, 0.051f, 1.0f);
        // Spheres follow the file's atom order; Xx has no table entry and comes out plain red.
        Assert.Equal(new[] { carbon, oxygen, new Color(1, 0, 0, 1) }, spheres.Select(Play.ColorOf));

        // Each half is a quarter of the bond long, centred a quarter in from its atom.
        var halves = Play.Children("EmptyObject", "Cylinder");
        // The C–O bond is 2 long, so the halves are 0.5 long and centred at x 0.5 and 1.5, each in
        // its own atom's colour.
        Assert.Equal((new Vector3(0.5f, 0, 0), carbon), (halves[0].position, Play.ColorOf(halves[0])));
        Assert.Equal((new Vector3(1.5f, 0, 0), oxygen), (halves[1].position, Play.ColorOf(halves[1])));
        Assert.Equal(0.5f, halves[0].localScale.y, 0.0001f);
    }
}
