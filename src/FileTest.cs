/*
 * Reads a PDB-format text file and builds a Unity model from it. Each ATOM record becomes a
 * colored sphere, and each CONECT record becomes a bond drawn as two colored cylinder halves, all
 * parented under a new GameObject named "EmptyObject". Start builds the file path once and loads
 * the file if it exists; OnClick and OpenPDBfile rebuild from that same path, and ClearPDBmodel
 * removes the model by finding that name. WritePDBmodel runs the whole pipeline: ReadFile supplies
 * the lines, ATOM rows fill the atom table and a serial-to-row map, and CONECT rows look atoms up
 * in that map to place bonds through makeCylinder. The coordinate bounding box then positions the
 * "Origin" object and turns the main camera toward it. A bond is drawn only if both of its atoms'
 * ATOM lines appear earlier in the file, because the map holds only atoms read so far.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI; // 名前空間UIを追加

public class FileTest : MonoBehaviour
{
    /// <summary>
    /// Full path of the PDB file, built in Start and shared by OnClick, OpenPDBfile and WriteFile.
    /// </summary>
    string path;
    string fileName = "scat_st.pdb";
    string[,] textWords;
    /// <summary>
    /// One row per ATOM record, in file order. Columns 0 to 7 hold record name, serial, atom name,
    /// residue name, residue number and x, y, z text; column 8 holds the element used for color;
    /// column 9 is left empty.
    /// </summary>
    string[,] atom;
    /// <summary>
    /// Each row holds two row indices into atom, one pair per CONECT line that was drawn.
    /// </summary>
    int[,] connect;
    GameObject OriginObject;
    /// <summary>
    /// Root of the current model. makeCylinder parents to it, so it must be created by
    /// WritePDBmodel before any bond is made.
    /// </summary>
    GameObject PDBmodel;

    //保存ボタン
    public void OnClick()
    {
        Debug.Log("File 押された!");
        // Shows the current path in the Text component of the object named "Text1", then rebuilds
        // the model from that path.
        GameObject.Find("Text1").GetComponent<Text>().text = path;
        Debug.Log(path);

        //ドラッグされたPDBファイルからの読み込み
        WritePDBmodel(path);
    }

    //Clearボタン
    public void ClearPDBmodel()
    {

        // Removes the model root, which also removes every sphere and cylinder that WritePDBmodel
        // parented under it.
        Debug.Log("Clear 押された!");

        //オブジェクトを削除
        Destroy(GameObject.Find("EmptyObject"));
    }

    /// <summary>
    /// Rebuilds only when path is non-empty; after Start it always holds at least dataPath plus "/"
    /// plus fileName.
    /// </summary>
    public void OpenPDBfile()
    {
        //ドラッグされたPDBファイルからの読み込み
        if (path.Length != 0) { WritePDBmodel(path); }

    }
    /// <summary>
    /// Parses the file at pathname and builds the scene in one pass: spheres and bonds as records
    /// are met, then centering once all lines are read.
    /// </summary>
    public void WritePDBmodel(string pathname)
    {
        //事前にEmptyObjectが存在する時は削除
        GameObject getEmptyObject = GameObject.Find("EmptyObject");
        // Removes any earlier model so that repeated loads do not stack copies. Unity destroys the
        // object at the end of the frame, not immediately.
        if (getEmptyObject != null)
        {
            Destroy(getEmptyObject);
        }

        // A missing file gives an empty list. The loop then does nothing, the bounds stay at zero,
        // and Origin is placed at (0,0,0).
        List<string> pdbAry = ReadFile(pathname);

        // Sized by line count because each line adds at most one atom row or one connect row, so
        // neither counter can exceed the array length.
        atom = new string[pdbAry.Count, 10];
        connect = new int[pdbAry.Count, 2];
        int atomNum = 0;
        int connectNum = 0;
        // Keys are trimmed serial text. A repeated serial overwrites the earlier entry, so bonds
        // use the latest atom with that serial.
        Dictionary<string, int> serialToAtom = new Dictionary<string, int>();
        // Running bounding box of all atom coordinates; it is seeded by the first atom below.
        float ATOM_x_min = 0;
        float ATOM_x_max = 0;
        float ATOM_y_min = 0;
        float ATOM_y_max = 0;
        float ATOM_z_min = 0;
        float ATOM_z_max = 0;

        PDBmodel = new GameObject("EmptyObject");

        for (int i = 0; i < pdbAry.Count; i++)
        {
            // Splits on ASCII spaces and full-width spaces, dropping empty pieces. The tokens are
            // used only for the record type, the atom name and CONECT serials; everything else is
            // read by column.
            string[] fields = pdbAry[i].Split(new string[] { " ", "　" },
           StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length == 0) { continue; }

            // Compares the whole first token case-sensitively, so HETATM and other records are not
            // drawn as atoms.
            if (fields[0].Equals("ATOM"))
            {
                // Fixed-column slices with 0-based starts: serial at 6 to 10, residue name at 17
                // to 19, residue number at 22 to 25, and x, y, z in 8-character fields from 30, 38
                // and 46. A line shorter than 54 characters makes Substring throw
                // ArgumentOutOfRangeException.
                atom[atomNum, 0] = pdbAry[i].Substring(0, 6);
                atom[atomNum, 1] = pdbAry[i].Substring(6, 5);
                atom[atomNum, 2] = fields[2];
                atom[atomNum, 3] = pdbAry[i].Substring(17, 3);
                atom[atomNum, 4] = pdbAry[i].Substring(22, 4);
                atom[atomNum, 5] = pdbAry[i].Substring(30, 8);
                atom[atomNum, 6] = pdbAry[i].Substring(38, 8);
                atom[atomNum, 7] = pdbAry[i].Substring(46, 8);
                // 元素記号 (77-78桁)、無い時は原子名
                string element = pdbAry[i].Length >= 78 ? pdbAry[i].Substring(76, 2).Trim() : "";
                // Without an element field the atom name token is used for color. For example,
                // name "N" gets nitrogen's color, while a name matching no symbol, such as "CB",
                // gets AtomColor's default.
                atom[atomNum, 8] = element.Length != 0 ? element : fields[2];
                // Trimming turns a serial like "   12" into "12", which matches the tokens that
                // the space split yields on CONECT lines.
                serialToAtom[atom[atomNum, 1].Trim()] = atomNum;

                Vector3 atomPos;
                // Invariant culture keeps '.' as the decimal separator whatever the system locale
                // is. Text that is not a number throws FormatException.
                float set_x = Convert.ToSingle(atom[atomNum, 5], CultureInfo.InvariantCulture);
                float set_y = Convert.ToSingle(atom[atomNum, 6], CultureInfo.InvariantCulture);
                float set_z = Convert.ToSingle(atom[atomNum, 7], CultureInfo.InvariantCulture);
                // Seeding min and max from the first atom keeps zero out of the box. With atoms at
                // x=5 and x=9 the range is 5 to 9 and the center is 7; starting from 0 would give
                // 0 to 9 and a center of 4.5.
                if (atomNum == 0)
                { 
                    ATOM_x_min = set_x;
                    ATOM_x_max = set_x;
                    ATOM_y_min = set_y;
                    ATOM_y_max = set_y;
                    ATOM_z_min = set_z;
                    ATOM_z_max = set_z;
                }

                if (set_x < ATOM_x_min) { ATOM_x_min = set_x; }
                if (set_x > ATOM_x_max) { ATOM_x_max = set_x; }
                if (set_y < ATOM_y_min) { ATOM_y_min = set_y; }
                if (set_y > ATOM_y_max) { ATOM_y_max = set_y; }
                if (set_z < ATOM_z_min) { ATOM_z_min = set_z; }
                if (set_z > ATOM_z_max) { ATOM_z_max = set_z; }

                // atomPos is declared without an initializer, so all three components must be
                // assigned before it is read.
                atomPos.x = set_x;
                atomPos.y = set_y;
                atomPos.z = set_z;


                //原子を作成
                GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                // Renderer.material returns a material instance for this renderer, so coloring one
                // sphere does not change the others.
                var sphereMaterial = sphere.GetComponent<Renderer>().material;

                sphereMaterial.color = AtomColor(atom[atomNum, 8]);
                // ハイライト（光沢）
                // ハイライテイング
                sphereMaterial.SetInt("_SmoothnessTextureChannel", 1);
                // These are Unity Standard shader property names: zero metallic and zero gloss
                // scale give a matte, non-metallic look. A shader without these properties ignores
                // them.
                sphereMaterial.SetFloat("_Metallic", 0);
                sphereMaterial.SetFloat("_GlossMapScale", 0);

                // スペキュラハイライトのオフ
                sphereMaterial.SetFloat("_SpecularHighlights", 0);

                // グレアのオフ
                sphereMaterial.SetFloat("_GlossyReflections", 0);


                // Shadows are turned off so that dense models do not darken themselves.
                sphere.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                // File coordinates are used directly as world units, and the primitive sphere has
                // diameter 1.
                sphere.transform.position = atomPos;
                // Parenting ties the sphere's lifetime to the model root so that one Destroy
                // clears it.
                sphere.transform.parent = PDBmodel.transform;

                // Incremented only for ATOM lines, so it is always the next free row and the row
                // count so far.
                atomNum = atomNum + 1;
            }

            if (fields[0].Equals("CONECT"))
            {
                // 通し番号から原子を引く (読んでいない原子との結合は描かない)
                if (!serialToAtom.TryGetValue(fields[1], out int A1) || !serialToAtom.TryGetValue(fields[2], out int A2)) { continue; }
                // Only fields[1] and fields[2] are read, so a CONECT line lists one bond here and
                // further partners are not drawn. A line with fewer than two serials throws
                // IndexOutOfRangeException at fields[2].
                connect[connectNum, 0] = A1;
                connect[connectNum, 1] = A2;
                connectNum = connectNum + 1;

                Vector3 S1p;
                // Coordinates are parsed again from the stored text of both atoms, in the same way
                // as the sphere positions.
                S1p.x = Convert.ToSingle(atom[A1, 5], CultureInfo.InvariantCulture);
                S1p.y = Convert.ToSingle(atom[A1, 6], CultureInfo.InvariantCulture);
                S1p.z = Convert.ToSingle(atom[A1, 7], CultureInfo.InvariantCulture);
                Vector3 S2p;
                S2p.x = Convert.ToSingle(atom[A2, 5], CultureInfo.InvariantCulture);
                S2p.y = Convert.ToSingle(atom[A2, 6], CultureInfo.InvariantCulture);
                S2p.z = Convert.ToSingle(atom[A2, 7], CultureInfo.InvariantCulture);
                // Element symbols let each half of the bond take its own atom's color.
                string A1t = atom[A1, 8];
                string A2t = atom[A2, 8];

                makeCylinder(S1p, S2p, A1t, A2t);

            }
        }

        // An object named "Origin" must exist in the scene, because its transform is set below.
        OriginObject = GameObject.Find("Origin");
        Vector3 ave_atom;
        // Midpoint of the bounding box, not the mean of the atoms. For y values from -2 to 6 the
        // center y is 2.
        ave_atom.x = (ATOM_x_max + ATOM_x_min) / 2.0f;
        ave_atom.y = (ATOM_y_max + ATOM_y_min) / 2.0f;
        ave_atom.z = (ATOM_z_max + ATOM_z_min) / 2.0f;

        OriginObject.transform.position = ave_atom;

        // Rotates the main camera to face the model center without moving it.
        Camera.main.gameObject.transform.LookAt(ave_atom);


    }

    /// <summary>
    /// Builds the default path under Application.dataPath, which in the Editor is the project's
    /// Assets folder, and loads that file once if it exists.
    /// </summary>
    void Start()
    {
        //テキストファイルパス
        path = Application.dataPath + "/" + fileName;

        //起動時にファイルが存在する場合は一度は読み込む
        if (File.Exists(path))
        {
            WritePDBmodel(path);
        }
    }

    void Update()
    {

    }


    /// <summary>
    /// Opens path for appending, creating the file if it is absent, and writes txt followed by a
    /// newline. The using block closes the writer on every call.
    /// </summary>
    void WriteFile(string txt)
    {

        //路と書き込む文字、エンコードタイプを指定して書き込み用のStreamWriterを取得
        using (StreamWriter sw = new FileInfo(path).AppendText())
        {

            //テキストファイルに書き込む
            sw.WriteLine(txt);
        }

    }
    /// <summary>
    /// Returns every line of the file, decoded as UTF-8 and without line terminators. A missing
    /// file yields an empty list rather than an exception.
    /// </summary>
    public List<string> ReadFile(string filepath)
    {
        List<string> textList = new List<string>();
        // ファイル読み込み
        if (File.Exists(filepath))
        {
            using (var sr = new StreamReader(filepath, System.Text.Encoding.UTF8))
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();

                    // ファイルから読んだ一行を追加
                    textList.Add(line);
                }
            }
        }
        return textList;
    }
    /// <summary>
    /// Maps an element symbol to a color, compared case-insensitively, so "fe" and "FE" both match
    /// "Fe". The parameter name hides the atom field. A null argument throws at the first Equals.
    /// </summary>
    Color AtomColor(string atom)
    {

        // Default returned when no symbol matches, for example "Xx".
        Color color = new Color(1.0f, 0, 0, 1.0f);

        // The checks are independent ifs, but no two symbols are equal ignoring case, so at most
        // one assignment runs.
        if (atom.Equals("H", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
        if (atom.Equals("He", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.851f, 1.00f, 1.00f, 1.0f);
        }
        if (atom.Equals("Li", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.8f, 0.502f, 1.0f, 1.0f);
        }
        if (atom.Equals("Be", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.761f, 1.0f, 0.0f, 1.0f);
        }
        if (atom.Equals("B", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(1.0f, 0.710f, 0.710f, 1.0f);
        }
        if (atom.Equals("C", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.565f, 0.565f, 0.565f, 1.0f);
        }
        if (atom.Equals("N", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.188f, 0.314f, 0.973f, 1.0f);
        }
        if (atom.Equals("O", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(1.0f, 0.051f, 0.051f, 1.0f);
        }
        if (atom.Equals("F", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.565f, 0.878f, 0.314f, 1.0f);
        }
        if (atom.Equals("Ne", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.702f, 0.89f, 0.961f, 1.0f);
        }
        if (atom.Equals("Na", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.671f, 0.361f, 0.949f, 1.0f);
        }
        if (atom.Equals("Mg", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.541f, 1.0f, 0.0f, 1.0f);
        }
        if (atom.Equals("Al", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.749f, 0.651f, 0.651f, 1.0f);
        }
        if (atom.Equals("Si", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.941f, 0.784f, 0.627f, 1.0f);
        }
        if (atom.Equals("P", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(1.0f, 0.502f, 0.0f, 1.0f);
        }
        if (atom.Equals("S", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(1.0f, 1.0f, 0.188f, 1.0f);
        }
        if (atom.Equals("Cl", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.122f, 0.941f, 0.122f, 1.0f);
        }
        if (atom.Equals("Ar", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.502f, 0.82f, 0.89f, 1.0f);
        }
        if (atom.Equals("K", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.561f, 0.251f, 0.831f, 1.0f);
        }
        if (atom.Equals("Ca", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.239f, 1.0f, 0.0f, 1.0f);
        }
        if (atom.Equals("Sc", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.902f, 0.902f, 0.902f, 1.0f);
        }
        if (atom.Equals("Ti", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.749f, 0.761f, 0.78f, 1.0f);
        }
        if (atom.Equals("V", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.651f, 0.651f, 0.671f, 1.0f);
        }
        if (atom.Equals("Cr", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.541f, 0.6f, 0.78f, 1.0f);
        }
        if (atom.Equals("Mn", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.612f, 0.478f, 0.78f, 1.0f);
        }
        if (atom.Equals("Fe", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.878f, 0.4f, 0.2f, 1.0f);
        }
        if (atom.Equals("Co", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.941f, 0.565f, 0.627f, 1.0f);
        }
        if (atom.Equals("Ni", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.314f, 0.816f, 0.314f, 1.0f);
        }
        if (atom.Equals("Cu", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.784f, 0.502f, 0.2f, 1.0f);
        }
        if (atom.Equals("Zn", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.49f, 0.502f, 0.69f, 1.0f);
        }
        if (atom.Equals("Ga", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.761f, 0.561f, 0.561f, 1.0f);
        }
        if (atom.Equals("Ge", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.4f, 0.561f, 0.561f, 1.0f);
        }
        if (atom.Equals("As", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.741f, 0.502f, 0.89f, 1.0f);
        }
        if (atom.Equals("Se", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(1.0f, 0.631f, 0.0f, 1.0f);
        }
        if (atom.Equals("Br", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.651f, 0.161f, 0.161f, 1.0f);
        }
        if (atom.Equals("Kr", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.361f, 0.722f, 0.82f, 1.0f);
        }
        if (atom.Equals("Rb", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.439f, 0.18f, 0.69f, 1.0f);
        }
        if (atom.Equals("Sr", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 1.0f, 0.0f, 1.0f);
        }
        if (atom.Equals("Y", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.58f, 1.0f, 1.0f, 1.0f);
        }
        if (atom.Equals("Zr", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.58f, 0.878f, 0.878f, 1.0f);
        }
        if (atom.Equals("Nb", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.451f, 0.761f, 0.788f, 1.0f);
        }
        if (atom.Equals("Mo", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.329f, 0.71f, 0.71f, 1.0f);
        }
        if (atom.Equals("Tc", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.231f, 0.62f, 0.62f, 1.0f);
        }
        if (atom.Equals("Ru", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.141f, 0.561f, 0.561f, 1.0f);
        }
        if (atom.Equals("Rh", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.039f, 0.49f, 0.549f, 1.0f);
        }
        if (atom.Equals("Pd", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.412f, 0.522f, 1.0f);
        }
        if (atom.Equals("Ag", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.753f, 0.753f, 0.753f, 1.0f);
        }
        if (atom.Equals("Cd", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(1.0f, 0.851f, 0.561f, 1.0f);
        }
        if (atom.Equals("In", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.651f, 0.459f, 0.451f, 1.0f);
        }
        if (atom.Equals("Sn", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.4f, 0.502f, 0.502f, 1.0f);
        }
        if (atom.Equals("Sb", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.62f, 0.388f, 0.71f, 1.0f);
        }
        if (atom.Equals("Te", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.831f, 0.478f, 0.0f, 1.0f);
        }
        if (atom.Equals("I", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.58f, 0.0f, 0.58f, 1.0f);
        }
        if (atom.Equals("Xe", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.259f, 0.62f, 0.69f, 1.0f);
        }
        if (atom.Equals("Cs", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.341f, 0.09f, 0.561f, 1.0f);
        }
        if (atom.Equals("Ba", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.788f, 0.0f, 1.0f);
        }
        if (atom.Equals("La", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.439f, 0.831f, 1.0f, 1.0f);
        }
        if (atom.Equals("Ce", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(1.0f, 1.0f, 0.78f, 1.0f);
        }
        if (atom.Equals("Pr", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.851f, 1.0f, 0.78f, 1.0f);
        }
        if (atom.Equals("Nd", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.78f, 1.0f, 0.78f, 1.0f);
        }
        if (atom.Equals("Pm", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.639f, 1.0f, 0.78f, 1.0f);
        }
        if (atom.Equals("Sm", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.561f, 1.0f, 0.78f, 1.0f);
        }
        if (atom.Equals("Eu", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.38f, 1.0f, 0.78f, 1.0f);
        }
        if (atom.Equals("Gd", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.271f, 1.0f, 0.78f, 1.0f);
        }
        if (atom.Equals("Tb", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.188f, 1.0f, 0.78f, 1.0f);
        }
        if (atom.Equals("Dy", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.122f, 1.0f, 0.78f, 1.0f);
        }
        if (atom.Equals("Ho", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 1.0f, 0.612f, 1.0f);
        }
        if (atom.Equals("Er", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.902f, 0.459f, 1.0f);
        }
        if (atom.Equals("Tm", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.831f, 0.322f, 1.0f);
        }
        if (atom.Equals("Yb", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.749f, 0.22f, 1.0f);
        }
        if (atom.Equals("Lu", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.671f, 0.141f, 1.0f);
        }
        if (atom.Equals("Hf", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.302f, 0.761f, 1.0f, 1.0f);
        }
        if (atom.Equals("Ta", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.302f, 0.651f, 1.0f, 1.0f);
        }
        if (atom.Equals("W", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.129f, 0.58f, 0.839f, 1.0f);
        }
        if (atom.Equals("Re", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.149f, 0.49f, 0.671f, 1.0f);
        }
        if (atom.Equals("Os", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.149f, 0.4f, 0.588f, 1.0f);
        }
        if (atom.Equals("Ir", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.09f, 0.329f, 0.529f, 1.0f);
        }
        if (atom.Equals("Pt", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.816f, 0.816f, 0.878f, 1.0f);
        }
        if (atom.Equals("Au", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(1.0f, 0.82f, 0.137f, 1.0f);
        }
        if (atom.Equals("Hg", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.722f, 0.722f, 0.816f, 1.0f);
        }
        if (atom.Equals("Tl", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.651f, 0.329f, 0.302f, 1.0f);
        }
        if (atom.Equals("Pb", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.341f, 0.349f, 0.38f, 1.0f);
        }
        if (atom.Equals("Bi", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.62f, 0.31f, 0.71f, 1.0f);
        }
        if (atom.Equals("Po", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.671f, 0.361f, 0.0f, 1.0f);
        }
        if (atom.Equals("At", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.459f, 0.31f, 0.271f, 1.0f);
        }
        if (atom.Equals("Rn", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.259f, 0.51f, 0.588f, 1.0f);
        }
        if (atom.Equals("Fr", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.259f, 0.0f, 0.4f, 1.0f);
        }
        if (atom.Equals("Ra", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.49f, 0.0f, 1.0f);
        }
        if (atom.Equals("Ac", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.439f, 0.671f, 0.98f, 1.0f);
        }
        if (atom.Equals("Th", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.729f, 1.0f, 1.0f);
        }
        if (atom.Equals("Pa", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.631f, 1.0f, 1.0f);
        }
        if (atom.Equals("U", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.561f, 1.0f, 1.0f);
        }
        if (atom.Equals("Np", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.502f, 1.0f, 1.0f);
        }
        if (atom.Equals("Pu", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.0f, 0.42f, 1.0f, 1.0f);
        }
        if (atom.Equals("Am", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.329f, 0.361f, 0.949f, 1.0f);
        }
        if (atom.Equals("Cm", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.471f, 0.361f, 0.89f, 1.0f);
        }
        if (atom.Equals("Bk", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.541f, 0.31f, 0.89f, 1.0f);
        }
        if (atom.Equals("Cf", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.631f, 0.212f, 0.831f, 1.0f);
        }
        if (atom.Equals("Es", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.702f, 0.122f, 0.831f, 1.0f);
        }
        if (atom.Equals("Fm", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.702f, 0.122f, 0.729f, 1.0f);
        }
        if (atom.Equals("Md", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.702f, 0.051f, 0.651f, 1.0f);
        }
        if (atom.Equals("No", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.741f, 0.051f, 0.529f, 1.0f);
        }
        if (atom.Equals("Lr", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.78f, 0.0f, 0.4f, 1.0f);
        }
        if (atom.Equals("Rf", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.8f, 0.0f, 0.349f, 1.0f);
        }
        if (atom.Equals("Db", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.82f, 0.0f, 0.31f, 1.0f);
        }
        if (atom.Equals("Sg", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.851f, 0.0f, 0.271f, 1.0f);
        }
        if (atom.Equals("Bh", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.878f, 0.0f, 0.22f, 1.0f);
        }
        if (atom.Equals("Hs", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.902f, 0.0f, 0.18f, 1.0f);
        }
        if (atom.Equals("Mt", StringComparison.OrdinalIgnoreCase))
        {
            color = new Color(0.922f, 0.0f, 0.149f, 1.0f);
        }


        // Holds either the single matched symbol's color or the default red.
        return color;
    }
    /// <summary>
    /// Draws a bond as two cylinders, each covering half the distance between S1p and S2p and
    /// colored by the atom at its end.
    /// </summary>
    void makeCylinder(Vector3 S1p, Vector3 S2p, string A1t, string A2t)
    {
        // halfScale is half the bond vector and center is its midpoint. For S1p=(0,0,0) and
        // S2p=(0,4,0), halfScale is (0,2,0) and center is (0,2,0).
        Vector3 halfScale = (S2p - S1p) / 2;
        Vector3 center = (S1p + S2p) / 2;
        // The cylinder primitive is 2 units tall at scale 1, so a y-scale of |halfScale|/2 makes
        // each piece half the bond long. In the example above the y-scale is 1, giving a length of
        // 2. The x and z scale of 0.3 sets the diameter.
        Vector3 scale = new Vector3(0.3f, halfScale.magnitude / 2, 0.3f);

        GameObject A1 = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        GameObject A2 = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        // This needs PDBmodel to exist, so the method works only during or after WritePDBmodel has
        // created the root.
        A1.transform.parent = PDBmodel.transform;
        A2.transform.parent = PDBmodel.transform;
        // Each piece is centered a quarter-bond from the midpoint. In the example A1 sits at
        // (0,1,0) covering y 0 to 2, and A2 sits at (0,3,0) covering y 2 to 4.
        A1.transform.position = center - halfScale / 2;
        // Setting up to the bond direction aligns the cylinder's length axis with the bond.
        A1.transform.up = halfScale;
        A1.transform.localScale = scale;
        A2.transform.position = center + halfScale / 2;
        A2.transform.up = halfScale;
        A2.transform.localScale = scale;

        // Each half gets its own material instance, colored by its atom's element, so the color
        // changes at the bond's midpoint.
        A1.GetComponent<Renderer>().material.color = AtomColor(A1t);
        A2.GetComponent<Renderer>().material.color = AtomColor(A2t);
        A1.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        A2.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

    }
}
