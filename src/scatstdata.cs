/*
 * Reads target structure data from scat_st.dat in the application's data folder and draws two
 * things: a translucent red quad over the incident area, and for each layer a translucent box plus
 * a wireframe of one unit cell, with the layers stacked along z. Start sizes every per-layer array
 * to nmax and switches the UnitCell toggle on. The toggle handlers ChangedCheckButton and
 * UnitCellButton then show or hide each drawing. Each Show method rereads the file before drawing,
 * and everything it builds hangs under one named parent, parentIncidentArea or parentUnitCell,
 * which the Hide methods find by name and destroy. scatdat reads xmin, xmax, ymin and ymax from
 * this component to place its arrows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;
using System.IO;
using UnityEngine.UI;

public class scatstdata : MonoBehaviour
{
    /// <summary>
    /// This path is resolved against Application.dataPath in ReadScatStData.
    /// </summary>
    string fileName = "scat_st.dat";
    public float DebyeTemp = 570.0f;
    public double ave_atomic_density = 8.0e22;

    /// <summary>
    /// These are the incident area bounds. xmax and ymax have defaults here, while xmin and ymin
    /// start at the field default until the file is read.
    /// </summary>
    public float xmax = 1.0f;
    public float ymax = 1.0f;
    public int nlayer = 1;
    /// <summary>
    /// nmax is the capacity of every per-layer array. A file with more than nmax layers makes the
    /// layer loop index past the end of the arrays.
    /// </summary>
    public int nmax = 50;

    private String path;
    /// <summary>
    /// This is set only by ShowIncidentArea, and SetIncidentArea parents its quad to it, so
    /// SetIncidentArea must run after ShowIncidentArea has created it.
    /// </summary>
    private GameObject parentIncidentArea;

// input data

public float version;
/// <summary>
/// These are header values from the file. version decides which header layout ReadScatStData
/// expects.
/// </summary>
public int n_elem_for_defectCalc;
public int cutoff_low_energy_stopping;
public float [] defect_elem;
public float [] defect_comp;
public float[] defect_displacement;
public float[] defect_coef;
public float[] correction_electronic_stopping;
public float xmin;
public float ymin;
    /// <summary>
    /// Per-layer values are indexed by layer number minus one. They are nunit, the cell sizes
    /// xunit, yunit and zunit, the cell ranges u*min and u*max in cell units, natom, and dbuffer,
    /// the gap placed after a layer.
    /// </summary>
    public int[] nunit;
    public float[] xunit;
    public float[] yunit;
    public float[] zunit;
    public float[] xabs;
    public float[] yabs;
    public float[] uxmin;
    public float[] uymin;
    public float[] uzmin;
    public float[] uxmax;
    public float[] uymax;
    public float[] uzmax;
    public int[] natom;
    public float[] dbuffer;

    // Start is called before the first frame update
    void Start()
    {
        // The arrays are created here, so ReadScatStData and the Show methods need Start to have
        // run first.
        defect_elem = new float[nmax];
        defect_comp = new float[nmax];
        defect_displacement = new float[nmax];
        defect_coef = new float[nmax];
        correction_electronic_stopping = new float[nmax];
        nunit = new int[nmax];
        xabs = new float[nmax];
        yabs = new float[nmax];
        xunit = new float[nmax];
        yunit = new float[nmax];
        zunit = new float[nmax];
        uxmin = new float[nmax];
        uymin = new float[nmax];
        uzmin = new float[nmax];
        uxmax = new float[nmax];
        uymax = new float[nmax];
        uzmax = new float[nmax];
        natom = new int[nmax];
        dbuffer = new float[nmax];
        // UnitCellButton reads this toggle to decide between showing and hiding the unit cells.
        GameObject.Find("UnitCell").GetComponent<Toggle>().isOn = true;
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void ReadScatStData()
    {
        
      // lineCnt is a zero-based index into lines. version comes from lines[0], the Debye
      // temperature from lines[2] and the density from lines[4]. For version 2.8 or above,
      // lines[5] holds a cutoff and lines[6] the element count; below 2.8, lines[5] holds the
      // element count.
      path = Application.dataPath + "/" + fileName;
        if (!File.Exists(path))
        {
            Debug.Log("no scat.dat");
            return ;
        }

        List<string> lines = ReadFile(path);
        string[] words = lines[0].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        version = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);

        words = lines[2].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        DebyeTemp = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);

        words = lines[4].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        ave_atomic_density = Convert.ToDouble(words[0], CultureInfo.InvariantCulture);

        int lineCnt = 7;

        if (version >= 2.8f) {
         
            words = lines[5].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            // These integer reads use the current culture, unlike the float reads.
            cutoff_low_energy_stopping = Convert.ToInt32(words[0]);
            words = lines[6].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            n_elem_for_defectCalc = Convert.ToInt32(words[0]);
            lineCnt = 7;
        }
        else
        {
            words = lines[5].Split(new string[] { " ", "," },
                        System.StringSplitOptions.RemoveEmptyEntries);
            n_elem_for_defectCalc = Convert.ToInt32(words[0]);

            lineCnt = 6;
        }
        
        // This skips one line per defect element plus one more. With version 2.8 and 3 elements,
        // lineCnt goes from 7 to 11, the index of the x range line.
        lineCnt += (n_elem_for_defectCalc+1);
        
        
        words = lines[lineCnt].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        xmin = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
        xmax = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
        // The y range sits on the next line. Adding 4 then skips three lines to reach the layer
        // count.
        lineCnt++;
        words = lines[lineCnt].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        ymin = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
        ymax = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
        lineCnt += 4;
        words = lines[lineCnt].Split(new string[] { " ", "," },
                                System.StringSplitOptions.RemoveEmptyEntries);
        nlayer = Convert.ToInt32(words[0]);
        // Each layer block starts after one more skipped line, because the loop increments again
        // before reading the header line.
        lineCnt++;
        for (int i = 0; i < nlayer; i++)
        {
            lineCnt ++;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            // The header of layer i must begin with i+1, and a mismatch is only logged before
            // parsing goes on.
            if (Convert.ToInt32(words[0]) != (i+1)) {
                Debug.Log("Something wrong in scat_st.dat!");
            }
            // The second word of the header line is nunit.
            nunit[i] = Convert.ToInt32(words[1]);
            lineCnt++;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            xunit[i] = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
            lineCnt++;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            yunit[i] = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
            lineCnt++;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            zunit[i] = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
            lineCnt++;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            xabs[i] = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
            yabs[i] = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
            lineCnt++;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            uxmin[i] = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
            uxmax[i] = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
            lineCnt++;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            uymin[i] = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
            uymax[i] = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
            lineCnt++;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            uzmin[i] = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
            uzmax[i] = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);

            lineCnt++;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            natom[i] = Convert.ToInt32(words[0]);
            // This skips the natom atom lines without parsing them, the same as lineCnt +=
            // natom[i].
            for (int j = 0; j < natom[i]; j++)
            {
                lineCnt ++;
            }
            // The last layer has no buffer entry, so the loop stops here and its dbuffer is not
            // written.
            if (i == nlayer - 1) break;

            // This skips one line after the atoms, reads the buffer thickness, and advances once
            // more. The next iteration's increment then skips another line before the next header.
            lineCnt += 2;
            words = lines[lineCnt].Split(new string[] { " ", "," },
                                    System.StringSplitOptions.RemoveEmptyEntries);
            dbuffer[i] = Convert.ToSingle(words[0], CultureInfo.InvariantCulture);
            lineCnt ++;
        }

    }

    public List<string> ReadFile(string filepath)
    {
        // Like scatdat's reader, this returns the lines in order and an empty list when the file
        // is missing. ReadScatStData then throws when it indexes that empty list.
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

    // Incident Area

    public void SetIncidentArea()
    {
        // A Unity quad is a 1 by 1 square in its local xy plane, centred on its position. Moving
        // it to the midpoint and scaling by the lengths covers the rectangle, so x from -2 to 4
        // gives a centre of 1 and a width of 6.
        GameObject rect_plane = GameObject.CreatePrimitive(PrimitiveType.Quad);
        rect_plane.transform.parent = parentIncidentArea.transform;

        Material rect_mat = rect_plane.GetComponent<Renderer>().material;
        // Premultiplied transparency with alpha 0.5 lets objects behind show through the red area.
        BlendModeUtils.SetBlendMode(rect_mat, BlendModeUtils.Mode.Transparent);
        rect_mat.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);

        rect_mat.SetInt("_SmoothnessTextureChannel", 1);
        rect_mat.SetFloat("_Metallic", 0);
        rect_mat.SetFloat("_GlossMapScale", 0);
        rect_mat.SetFloat("_SpecularHighlights", 0);
        rect_mat.SetFloat("_GlossyReflections", 0);
        float xmide = (xmin + xmax) / 2;
        float ymide = (ymin + ymax) / 2;
        float xlength = xmax - xmin;
        float ylength = ymax - ymin;

        rect_plane.transform.position = new Vector3(xmide, ymide, 0);
        rect_plane.transform.localScale = new Vector3(xlength, ylength, 0.1f);


    }

    public void ChangedCheckButton()
    {
       
        // The toggle's current state, not an argument, decides which branch runs.
        if (GameObject.Find("IncidentArea").GetComponent<Toggle>().isOn)
        {
			ShowIncidentArea();
        }
        else
        {
			HideIncidentArea();
        }
    }
    public void ShowIncidentArea() {
      // The parent must exist before SetIncidentArea attaches the quad to it. ReadScatStData runs
      // in between so that the bounds are current.
      parentIncidentArea = new GameObject("parentIncidentArea");
      ReadScatStData();

        SetIncidentArea();

    }
    public void HideIncidentArea() {
        // Find returns only an active object with this name. Destroying it also destroys its
        // children, including the quad.
        GameObject incidentArea = GameObject.Find("parentIncidentArea");
        if (incidentArea != null)
        {
            Destroy(incidentArea);

        }
    }


    // Unit Cell
    public void UnitCellButton()
    {
        // The UnitCell toggle's current state picks between building and destroying the layer
        // boxes.
        if (GameObject.Find("UnitCell").GetComponent<Toggle>().isOn)
        {
            ShowUnitCell();
        }
        else
        {
            HideUnitCell();
        }
    }
    /// <summary>
    /// Layers are stacked along +z, and layerStartZ holds the z where the current layer starts.
    /// </summary>
    public void ShowUnitCell() {
        GameObject parentUnitCell = new GameObject("parentUnitCell");
        ReadScatStData();
        // The file has just been reread, so nlayer and the per-layer arrays match its current
        // contents.
        GameObject[] rect_plane = new GameObject[nlayer];

        float layerStartZ = 0;

        for (int i = 0; i < nlayer; i++)
        {
            rect_plane[i] = GameObject.CreatePrimitive(PrimitiveType.Quad);
            rect_plane[i].transform.parent = parentUnitCell.transform;

            Material rect_mat = rect_plane[i].GetComponent<Renderer>().material;
            BlendModeUtils.SetBlendMode(rect_mat, BlendModeUtils.Mode.Transparent);
            // Colours cycle with period three: layer 0 gets (0, 1/3, 2/3), layer 1 gets (1/3, 2/3,
            // 0) and layer 2 gets (2/3, 0, 1/3), all with alpha 0.3.
            float red = (i % 3) / 3f;
            float green = ((i+1) % 3) / 3f;
            float blue = ((i+2) % 3) / 3f;
            rect_mat.color = new Color(red, green, blue, 0.3f);
            rect_mat.SetInt("_SmoothnessTextureChannel", 1);
            rect_mat.SetFloat("_Metallic", 0);
            rect_mat.SetFloat("_GlossMapScale", 0);
            rect_mat.SetFloat("_SpecularHighlights", 0);
            rect_mat.SetFloat("_GlossyReflections", 0);

            // Ranges are in cell units and are scaled by the cell size. Along z the layer spans
            // nunit cells: uzmin 0, uzmax 1, nunit 5 and zunit 2 give a length of 10, centred 5
            // past layerStartZ.
            float xmide = ((uxmin[i] + uxmax[i]) / 2) * xunit[i];
            float ymide = ((uymin[i] + uymax[i]) / 2) * yunit[i];
            float zmide = ((uzmin[i] + uzmax[i] * nunit[i]) / 2) * zunit[i] + layerStartZ;

            float xlength = (uxmax[i] - uxmin[i]) * (xunit[i]);
            float ylength = (uymax[i] - uymin[i]) * (yunit[i]);
            float zlength = (uzmax[i] * nunit[i] - uzmin[i]) * (zunit[i]);

            rect_plane[i].transform.position = new Vector3(xmide, ymide, zmide);
            rect_plane[i].transform.localScale = new Vector3(xlength, ylength, zlength);

            Vector3 linemin,linemax;
            // The wireframe spans one cell from the u*min corner to the u*max corner without
            // nunit, so it outlines the first cell at the bottom of the layer's box. With uzmax 1
            // and zunit 2 it reaches 2 past layerStartZ while the box reaches 10.
            linemin = new Vector3(uxmin[i] * xunit[i], uymin[i] * yunit[i], uzmin[i] * zunit[i]+layerStartZ);
            linemax = new Vector3(uxmax[i] * xunit[i], uymax[i] * yunit[i], uzmax[i] * zunit[i]+layerStartZ);
            // The frame reuses the layer's box colour.
            Color linecol = rect_mat.color;
            makeUnitCellFrame(linemin, linemax, linecol);

            // The next layer starts after this layer's full z length plus its dbuffer gap. A
            // length of 10 with dbuffer 1.5 from a start of 0 puts the next layer at 11.5.
            layerStartZ = layerStartZ + zlength + dbuffer[i];
        }
    
    }
    
    public void HideUnitCell()
    {
        // Destroying the parent removes every layer quad and frame cylinder under it.
        GameObject parentUnitCell = GameObject.Find("parentUnitCell");
        if (parentUnitCell != null)
        {
            Destroy(parentUnitCell);

        }

    }


    void makeUnitCellFrame(Vector3 s1p,Vector3 s2p, Color col)
    {
        // This draws the twelve edges of the axis-aligned box with opposite corners s1p and s2p:
        // three edges leave s1p, and the other nine join the remaining corners.
        Vector3 p1,p2;
        p1 = new Vector3(s1p.x,s1p.y,s1p.z);
        p2 = new Vector3(s2p.x, s1p.y, s1p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s1p.x, s1p.y, s1p.z);
        p2 = new Vector3(s1p.x, s2p.y, s1p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s1p.x, s1p.y, s1p.z);
        p2 = new Vector3(s1p.x, s1p.y, s2p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s2p.x, s1p.y, s1p.z);
        p2 = new Vector3(s2p.x, s2p.y, s1p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s2p.x, s1p.y, s1p.z);
        p2 = new Vector3(s2p.x, s1p.y, s2p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s2p.x, s1p.y, s2p.z);
        p2 = new Vector3(s2p.x, s2p.y, s2p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s2p.x, s2p.y, s1p.z);
        p2 = new Vector3(s2p.x, s2p.y, s2p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s1p.x, s1p.y, s2p.z);
        p2 = new Vector3(s2p.x, s1p.y, s2p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s1p.x, s1p.y, s2p.z);
        p2 = new Vector3(s1p.x, s2p.y, s2p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s1p.x, s2p.y, s2p.z);
        p2 = new Vector3(s2p.x, s2p.y, s2p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s1p.x, s2p.y, s1p.z);
        p2 = new Vector3(s2p.x, s2p.y, s1p.z);
        makeCylinderCell(p1, p2, col);

        p1 = new Vector3(s1p.x, s2p.y, s1p.z);
        p2 = new Vector3(s1p.x, s2p.y, s2p.z);
        makeCylinderCell(p1, p2, col);

    }



    void makeCylinderCell(Vector3 s1p, Vector3 s2p, Color col)
    {

        // The parent is found by name, so parentUnitCell must exist; ShowUnitCell creates it
        // before any frame is drawn.
        GameObject emptyObj = GameObject.Find("parentUnitCell");

        // This is the same construction as the arrow cylinders in scatdat, but with a thinner 0.1
        // cross-section. The y scale is half the edge length because the primitive is two units
        // tall.
        Vector3 cylinderVector = (s2p - s1p) / 2.0f;
        Vector3 cylinderPosition = (s1p + s2p) / 2.0f;

        Vector3 cylinderScale = new Vector3(0.1f, cylinderVector.magnitude, 0.1f);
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
        // Zeroes the Standard shader's metallic, gloss and reflection properties on each edge.
        cylinderMaterial.SetInt("_SmoothnessTextureChannel", 1);
        cylinderMaterial.SetFloat("_Metallic", 0);
        cylinderMaterial.SetFloat("_GlossMapScale", 0);
        cylinderMaterial.SetFloat("_SpecularHighlights", 0);
        cylinderMaterial.SetFloat("_GlossyReflections", 0);
        // No shadows
        cylinder.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

    }

}
