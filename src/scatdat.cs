/*
 * Reads incident beam settings from scat.dat in the application's data folder and draws the
 * incident direction as four white arrows, one at each corner of the incident area held by the
 * scatstdata component on the ScatStData object. Start loads the file if it exists, switches the
 * IncidentDirection toggle on and calls SetIncidentDirection. That method reads the toggle and
 * either builds the arrows, also switching the IncidentArea toggle on, or destroys them. All arrow
 * geometry hangs under one EmptyIncidentDirection object, which makeArrow and makeCylinder look up
 * by name, so clearing the arrows is a single Destroy of that parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;
using System.IO;
using UnityEngine.UI;

public class scatdat : MonoBehaviour
{
    /// <summary>
    /// This path is relative to Application.dataPath. Both Start and ReadScatData rebuild the full
    /// path from it.
    /// </summary>
    string fileName = "scat.dat";
    /// <summary>
    /// These are Inspector defaults. ReadScatData overwrites only IncidentEnergy, CutOffEnergy,
    /// IonZ, AM1 and the six angle values; the other fields keep what is set here.
    /// </summary>
    public float IncidentEnergy = 180;
    public float CutOffEnergy = 0.003f;
    public float IonZ = 12;
    public float AM1 = 24.305f;
    public int NumOfParticle = 60000;
    public int RandomSeed = 83781;
    public float stddvx = 0.5f;
    public float stddvy = 0.5f;
    public float InitZ = 3;
    public float SampleTemp = 300;
    private String path;
    /// <summary>
    /// The three theta values come from lines[9] and the three phi values from lines[10]. The
    /// arrows use only th1 and phi1, taken as degrees.
    /// </summary>
    public float th1;
    public float th2;
    public float dth;
    public float phi1;
    public float phi2;
    public float dphi;
    private GameObject parentIncidentDirectionObj;

    void Start()
    {
        path = Application.dataPath + "/" + fileName;
        if (File.Exists(path))
        {
            ReadScatData();
            // SetIncidentDirection reads this toggle to choose its branch, so the toggle is set
            // first.
            GameObject.Find("IncidentDirection").GetComponent<Toggle>().isOn = true;

           SetIncidentDirection();

        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void ReadScatData()
    {

        // Values are taken from fixed line and word positions: energy and cutoff from lines[0],
        // IonZ from lines[1], AM1 from lines[2], and the angle triples from lines[9] and
        // lines[10]. lines[3] to lines[8] are not parsed, and a file with fewer than 11 lines
        // throws when indexed. Words split on both spaces and commas, so "180, 0.003" yields two
        // words.
        path = Application.dataPath + "/" + fileName;
        if (!File.Exists(path))
        {
            Debug.Log("no scat.dat");
            return;
        }

        List<string> lines = ReadFile(path);
        string[] words = lines[0].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        // InvariantCulture makes the period the decimal separator whatever the system locale is.
        IncidentEnergy = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
        CutOffEnergy = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
        words = lines[1].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        IonZ = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
        words = lines[2].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        AM1 = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);

        words = lines[9].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        th1 = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
        th2 = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
        dth = Convert.ToSingle(words[2], CultureInfo.InvariantCulture);
        words = lines[10].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        phi1 = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
        phi2 = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
        dphi = Convert.ToSingle(words[2], CultureInfo.InvariantCulture);

        // Echoes every line to the console with its words between bars, for example "|180|0.003|",
        // to show how each line was split.
        for (int i = 0; i < lines.Count; i++)
        {
            words = lines[i].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            string ss = "|";
            for (int j = 0; j < words.Length; j++)
            {
                ss = ss + words[j] + "|";
            }
            Debug.Log(ss);

        }
    }

    /// <summary>
    /// Returns the lines in order without line terminators. A missing file gives an empty list
    /// rather than an exception.
    /// </summary>
    public List<string> ReadFile(string filepath)
    {
        List<string> list = new List<string>();

        if (File.Exists(filepath))
        {
            using (StreamReader sr = new StreamReader(filepath, System.Text.Encoding.UTF8))
            {
                while (!sr.EndOfStream)
                {
                    list.Add(sr.ReadLine());

                }
            }
        }

        return list;
    }

    /// <summary>
    /// This only rereads the file into the fields and draws nothing.
    /// </summary>
    public void SetIncidentArea()
    {
        ReadScatData();

    }
    public void SetIncidentDirection()
    {

       if (GameObject.Find("IncidentDirection").GetComponent<Toggle>().isOn)
        {
            Debug.Log("Now on");
            GameObject.Find("IncidentArea").GetComponent<Toggle>().isOn = true;
            // makeIncidentDirection places the arrows at the bounds stored in scatstdata, so those
            // bounds must already have been read there.
            makeIncidentDirection();
        }
        else
        {
            Debug.Log("Now off");
            clearIncidentDirection();
        }
    }
    
    public void makeIncidentDirection() {
        // An existing parent is reused, so a second call adds another set of arrows under the same
        // object.
        parentIncidentDirectionObj = GameObject.Find("EmptyIncidentDirection");
        if (parentIncidentDirectionObj == null)
        {
            parentIncidentDirectionObj = new GameObject("EmptyIncidentDirection");
        }

        scatstdata scs = GameObject.Find("ScatStData").GetComponent<scatstdata>();

        // These are the corners of the incident rectangle on the z = 0 plane, taken from the
        // bounds scatstdata last read.
        Vector3[] corner = new Vector3[4];
        corner[0] = new Vector3(scs.xmin, scs.ymin, 0);
        corner[1] = new Vector3(scs.xmax, scs.ymin, 0);
        corner[2] = new Vector3(scs.xmin, scs.ymax, 0);
        corner[3] = new Vector3(scs.xmax, scs.ymax, 0);

        Vector3 s1p,s2p;
        Color col;
        float DegToRad = Mathf.PI / 180;
        float ArrowLength = 7.0f;
        col = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        for (int i = 0; i < 4; i++)
        {
            // Spherical to Cartesian: the tail sits ArrowLength from the head along th1 and phi1,
            // with -cos on z, so th1 = 0 puts the tail at z = -7. For th1 = 30 and phi1 = 0 the
            // offset is about (3.5, 0, -6.06). The offset is the same for all four corners, and
            // the head is the corner itself.
            s1p = new Vector3(ArrowLength * Mathf.Cos(phi1 * DegToRad) * Mathf.Sin(th1 * DegToRad),
                                   ArrowLength * Mathf.Sin(phi1 * DegToRad) * Mathf.Sin(th1 * DegToRad),
                                   -ArrowLength * Mathf.Cos(th1 * DegToRad));
            s2p = new Vector3(0.0f, 0.0f, 0.0f);
            makeArrow(s1p+corner[i], s2p+corner[i], col, "");
        }
    }

    public void clearIncidentDirection()
    {
        parentIncidentDirectionObj = GameObject.Find("EmptyIncidentDirection");
        if (parentIncidentDirectionObj != null)
        {
            Destroy(parentIncidentDirectionObj);
        }
    }

 
    void makeArrow(Vector3 s1p, Vector3 s2p, Color col,string lab)
    {
        // The sideways and backward fractions of the arrow head.
        float barbWidth = 0.05f;
        float barbLength = 0.15f;
        GameObject emptyObj = GameObject.Find("EmptyIncidentDirection");

        Vector3 xAxis = new Vector3(1.0f, 0.0f, 0.0f);
        // The cross product with the x axis gives a vector perpendicular to both the shaft and x,
        // along which the two barbs spread. A shaft parallel to x gives a zero vector, and both
        // barbs then lie on the shaft.
        Vector3 barbDirection = Vector3.Cross((s2p - s1p), xAxis);

        // Main Arrow
        makeCylinder(s1p, s2p, col);
        // Arrow Head
        makeCylinder(s2p, s2p - (s2p - s1p) * barbLength + barbDirection * barbWidth, col);
        // Each barb runs from the head back by 15% of the shaft and sideways by 5% of
        // barbDirection, one on each side. The length of barbDirection equals the shaft length
        // times the sine of the shaft's angle to x.
        makeCylinder(s2p, s2p - (s2p - s1p) * barbLength - barbDirection * barbWidth, col);

        // A TextMesh at the head carries lab, and it is parented to the same object as the
        // cylinders so that clearing removes it too.
        GameObject textMeshObject = new GameObject("emptylable");
        textMeshObject.transform.position = s2p;
        textMeshObject.transform.parent = emptyObj.transform;
        textMeshObject.AddComponent<TextMesh>();
        textMeshObject.GetComponent<TextMesh>().text = lab;
        textMeshObject.GetComponent<TextMesh>().characterSize = 0.2f;
        textMeshObject.GetComponent<TextMesh>().fontSize = 100;
    }

    void makeCylinder(Vector3 s1p, Vector3 s2p,  Color col)
    {

        GameObject emptyObj = GameObject.Find("EmptyIncidentDirection");

        // Unity's cylinder primitive is two units tall along its local y axis, so half the segment
        // length is the y scale that makes it span s1p to s2p. Setting up to the segment direction
        // orients it, and 0.3 on x and z sets its thickness.
        Vector3 cylinderVector = (s2p - s1p) / 2.0f;
        Vector3 cylinderPosition = (s1p + s2p) / 2.0f;

        Vector3 cylinderScale = new Vector3(0.3f, cylinderVector.magnitude, 0.3f);
        GameObject cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        cylinder.transform.parent = emptyObj.transform;
        cylinder.transform.parent = emptyObj.transform;
        cylinder.transform.position = cylinderPosition;
        cylinder.transform.up = cylinderVector;
        // Set the cylinder scale
        cylinder.transform.localScale = cylinderScale;
        // Apply the color to the cylinder
        Material cylinderMaterial = cylinder.GetComponent<Renderer>().material;
        cylinderMaterial.color = col;
        // Zeroes the Standard shader's metallic, gloss and reflection properties, so the colour is
        // lit without shine.
        cylinderMaterial.SetInt("_SmoothnessTextureChannel", 1);
        cylinderMaterial.SetFloat("_Metallic", 0);
        cylinderMaterial.SetFloat("_GlossMapScale", 0);
        cylinderMaterial.SetFloat("_SpecularHighlights", 0);
        cylinderMaterial.SetFloat("_GlossyReflections", 0);
        // No shadows
        cylinder.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

    }
}
