/*
 * Drives the player's scene the way a user would, through Play's scripted input, UI toggles and
 * frames, and checks what each action leaves in the scene. Covers the axes, orbiting and zoom,
 * slider angles, reset, incident arrows and area, unit cell layers, the atom model, player
 * movement and the debug button. Some tests rebuild the scene under a comma decimal culture to
 * show that the numbers read from the data files do not change.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a user does in the player's scene, run as a user runs it.
/// </summary>
public class SceneTests
{
    [Fact]
    public void AxesShowAtStartAndGoAtTheEndOfTheFrameThatSwitchesThemOff()
    {
        var play = new Play();
        // Start draws two coinciding sets of 3 shafts and 6 head strokes.
        Assert.Equal(18, Play.Children("EmptyAxes", "Cylinder").Length);
        Assert.Equal(new Color(1f, 0.5f, 0.5f, 1f), Play.ColorOf(Play.Children("EmptyAxes", "Cylinder")[0]));
        var labels = Play.Children("EmptyAxes", "emptylable").Select(l => l.GetComponent<TextMeshPro>().text);
        Assert.Equal("xyzxyz", string.Concat(labels));

        // Switching the toggle off leaves the axes in place until the frame has run.
        GameObject.Find("OriginAndAxes").GetComponent<Toggle>().isOn = false;
        Assert.NotNull(GameObject.Find("EmptyAxes"));
        play.scene.Frame();
        Assert.Null(GameObject.Find("EmptyAxes"));
    }

    [Fact]
    public void DragOrbitsCameraAndLightAtRadius500AndShowsTheAngles()
    {
        var play = new Play();
        var before = Camera.main.transform.position;
        // Any drag moves the camera along a sphere of radius 500 about the origin, and the light
        // moves with it.
        play.scene.Input("drag 4 2");
        var origin = GameObject.Find("Origin").transform.position;
        Assert.NotEqual(before, Camera.main.transform.position);
        Assert.Equal(500f, (Camera.main.transform.position - origin).magnitude, 0.01f);
        Assert.Equal(500f, (GameObject.Find("Directional Light").transform.position - origin).magnitude, 0.01f);
        // Theta is measured from the minus z direction and is shown with the pattern 000.0 before
        // the comma.
        float theta = Vector3.Angle(Camera.main.transform.position - origin, new Vector3(0, 0, -1));
        Assert.Equal("theta = " + theta.ToString("000.0"), Play.Text("TextAngle").Split(',')[0]);
    }

    [Fact]
    public void WheelZoomsByHalfASize()
    {
        var play = new Play();
        // Each wheel step changes the orthographic size by 0.5 from its start of 5: up to 5.5,
        // then down twice to 4.5.
        play.scene.Input("scroll 1");
        Assert.Equal(5.5f, Camera.main.orthographicSize);
        play.scene.Input("scroll -1");
        play.scene.Input("scroll -1");
        Assert.Equal(4.5f, Camera.main.orthographicSize);
    }

    [Fact]
    public void SlidersPlaceTheCameraOnTheSphereLookingAtOrigin()
    {
        var play = new Play();
        // Theta 90 with phi 0 puts the camera at 500 along plus x, facing the origin.
        play.scene.Input("slider SliderTheta 90");
        var camera = Camera.main.transform;
        var origin = GameObject.Find("Origin").transform.position;
        Assert.Equal(500f, (camera.position - origin).magnitude, 0.01f);
        Assert.Equal(500f, (camera.position - origin).x, 0.01f);
        Assert.True(Vector3.Angle(camera.forward, origin - camera.position) < 0.1f);
        // The light sits at the camera's position plus (2, 4, 0), not on the far side.
        Assert.Equal(camera.position + new Vector3(2, 4, 0), GameObject.Find("Directional Light").transform.position);
        Assert.StartsWith("theta = 090.0,", Play.Text("TextAngle"));
    }

    [Fact]
    public void ResetPutsTheCameraBackOnMinusZ()
    {
        var play = new Play();
        play.scene.Input("drag 4 2");
        // Reset puts the camera 500 along minus z from the origin, facing plus z, with theta shown
        // as 0.
        play.scene.Input("click reset");
        var origin = GameObject.Find("Origin").transform.position;
        Assert.Equal(origin + new Vector3(0, 0, -500), Camera.main.transform.position);
        Assert.True(Vector3.Angle(Camera.main.transform.forward, new Vector3(0, 0, 1)) < 0.01f);
        Assert.StartsWith("theta = 000.0,", Play.Text("TextAngle"));
    }

    [Fact]
    public void ArrowsEndAtTheCornersTiltedByTh1AndPhi1()
    {
        var play = new Play();
        var cylinders = Play.Children("EmptyIncidentDirection", "Cylinder");
        // Start draws the 4 arrows (shaft and two barbs) twice.
        Assert.Equal(24, cylinders.Length);
        Assert.All(cylinders, c => Assert.Equal(Color.white, Play.ColorOf(c)));
        // th1 30, phi1 0: the shaft from (0, 0, 0) + 7 (sin 30, 0, -cos 30) to the corner (0, 0, 0).
        Assert.Contains(cylinders, c => (c.position - new Vector3(1.75f, 0, -3.031f)).magnitude < 0.01f);
        // The same tilt applied to the corner (20, 10, 0) gives a centre of (21.75, 10, -3.031).
        Assert.Contains(cylinders, c => (c.position - new Vector3(21.75f, 10, -3.031f)).magnitude < 0.01f);

        play.scene.Input("toggle IncidentDirection off");
        Assert.Null(GameObject.Find("EmptyIncidentDirection"));

        // The scene rebuilt under a comma decimal mark still reads 0.003 and 24.305 from scat.dat,
        // so parsing does not follow the current culture.
        Play.CommaDecimals();
        var scat = GameObject.Find("ScatData").GetComponent<scatdat>();
        Assert.Equal((0.003f, 24.305f), (scat.CutOffEnergy, scat.AM1));
    }

    [Fact]
    public void IncidentAreaIsARedQuadOverTheXAndYRanges()
    {
        var play = new Play();
        var quad = Play.Children("parentIncidentArea", "Quad").Single();
        // The x range 0..20 and y range 0..10 give a centre of (10, 5) and a size of 20 by 10, in
        // red at half alpha.
        Assert.Equal(new Vector3(10, 5, 0), quad.position);
        Assert.Equal(new Vector3(20, 10, 0.1f), quad.localScale);
        Assert.Equal(new Color(1, 0, 0, 0.5f), Play.ColorOf(quad));

        play.scene.Input("toggle IncidentArea off");
        Assert.Null(GameObject.Find("parentIncidentArea"));
    }

    [Fact]
    public void EachLayerHasAQuadAndATwelveEdgeFrame()
    {
        var play = new Play();
        // Two layers give two quads and two frames of 12 edges each, 24 cylinders in all, with the
        // quads at alpha 0.3.
        Assert.Equal(2, Play.Children("parentUnitCell", "Quad").Length);
        Assert.Equal(24, Play.Children("parentUnitCell", "Cylinder").Length);
        Assert.Equal(0.3f, Play.ColorOf(Play.Children("parentUnitCell", "Quad")[0]).a);

        play.scene.Input("toggle UnitCell off");
        Assert.Null(GameObject.Find("parentUnitCell"));

        // Layer 2 starts after layer 1's 10 and the 0.5 gap, whatever the decimal mark.
        Play.CommaDecimals();
        Assert.Equal(12f, Play.Children("parentUnitCell", "Quad")[1].position.z);
    }

    [Fact]
    public void AtomModelLoadsAtStartAndOnFileWithOriginAtItsCentre()
    {
        var play = new Play();
        // Three atoms and one bond split into two halves, with Origin at the centre of the bounds
        // x 0..2, y 0..4, z 0..2.
        Assert.Equal(3, Play.Children("EmptyObject", "Sphere").Length);
        Assert.Equal(2, Play.Children("EmptyObject", "Cylinder").Length);
        Assert.Equal(new Vector3(1, 2, 1), GameObject.Find("Origin").transform.position);

        // Picking the file shows its path in Text1 and loads the same three atoms again.
        play.scene.Input("click file");
        Assert.EndsWith("scat_st.pdb", Play.Text("Text1"));
        Assert.Equal(3, Play.Children("EmptyObject", "Sphere").Length);

        Play.CommaDecimals();
        Assert.Equal(new Vector3(1, 2, 1), GameObject.Find("Origin").transform.position);

        // A protein's alpha carbon takes its element column's colour; serials start at 10, and the
        // bond to the hetero atom, which is not read, is left out.
        new Play(pdb:
            "ATOM     10  N   MET A   1       0.000   0.000   0.000  1.00  0.00           N\n" +
            "ATOM     11  CA  MET A   1       2.000   0.000   0.000  1.00  0.00           C\n" +
            "HETATM   20 CA    CA A 101       0.000   4.000   0.000  1.00  0.00          CA\n" +
            "CONECT   10   11\nCONECT   11   20\n");
        // Sphere 1 is the alpha carbon: it takes carbon's grey from the element column, not a
        // colour for calcium.
        Assert.Equal(new Color(0.565f, 0.565f, 0.565f, 1.0f), Play.ColorOf(Play.Children("EmptyObject", "Sphere")[1]));
        var halves = Play.Children("EmptyObject", "Cylinder");
        // Only the bond between serials 10 and 11 is drawn, as two halves whose first is centred
        // at x 0.5.
        Assert.Equal((2, new Vector3(0.5f, 0, 0)), (halves.Length, halves[0].position));
    }

    [Fact]
    public void ClearRemovesTheAtomModel()
    {
        var play = new Play();
        play.scene.Input("click clear");
        Assert.Null(GameObject.Find("EmptyObject"));
    }

    [Fact]
    public void WAndSMoveAlongForward()
    {
        var play = new Play();
        var player = GameObject.Find("Player").transform;
        // W moves the player 1 along its forward axis, plus z, and S moves it back to the start.
        play.scene.Input("key W");
        Assert.Equal(new Vector3(0, 0, 1), player.position);
        play.scene.Input("key S");
        Assert.Equal(Vector3.zero, player.position);
    }

    [Fact]
    public void MouseTurnsTheParentAboutYAndTheObjectAboutX()
    {
        var play = new Play();
        // Mouse x 10 turns the player to yaw 350, while mouse y 5 tilts the eye to pitch 5.
        play.scene.Input("mouse 10 5");
        Assert.Equal(350f, GameObject.Find("Player").transform.eulerAngles.y, 0.01f);
        Assert.Equal(5f, GameObject.Find("PlayerEye").transform.localRotation.eulerAngles.x, 0.01f);
    }

    [Fact]
    public void DebugButtonLogs()
    {
        var play = new Play();
        play.scene.Input("click button");
        // The debug button writes its message to the console log.
        Assert.Contains("押された!", play.log.ToString());
    }
}
