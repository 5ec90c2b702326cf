/*
 * Writes the first MeshFilter mesh on a transform to a text OBJ file under /sdcard, named by the
 * current time. The transform is moved to the world origin during export and then put back.
 * MeshToString turns the mesh into vertex and face lines, and WriteToFile saves them. Status text
 * goes to the static fields of test.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Globalization;

public class ObjExporter{
	private static string MeshToString(MeshFilter mf, Transform t){
        Mesh m = mf.mesh; 
         
        // With no mesh, this placeholder text is returned and written to the file as it is.
        if (!m) return "####Error####";
        StringBuilder sb = new StringBuilder();
        foreach(Vector3 vv in m.vertices){
            // Rotation and scale are applied here, but translation drops out because ExportObjFile
            // zeroed the position first.
            Vector3 v = t.TransformPoint(vv);
            // InvariantCulture keeps a dot as the decimal separator, whatever the device locale.
            sb.Append(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}",v.x,v.y,v.z));
			sb.Append(Environment.NewLine);
		}

		int[] triangles = m.triangles;
        for (int i=0; i<triangles.Length; i+=3)
        {
			// OBJ face indices start at 1, so triangle indices 0,1,2 become "f 1 2 3".
			sb.Append(string.Format("f {0} {1} {2}",triangles[i] + 1, triangles[i + 1] + 1, triangles[i + 2] + 1));
			sb.Append(Environment.NewLine);						
        }
		return sb.ToString();
	}

	public static string ExportObjFile (Transform t){
        string dataPath = "/sdcard";
        string timeStamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
        string filename = dataPath+"/"+ timeStamp +".obj";
        test.exportPath = filename;
        Vector3 originalPosition = t.position;
        // The position must be restored at the end, so it is saved first.
        t.position=Vector3.zero;
		MeshFilter mf = t.GetComponent<MeshFilter>();	//note that it only take the first mesh of the object		
        WriteToFile(MeshToString(mf,t),filename);
        if (File.Exists(filename))
        {
            test.checkMessage = "File exists";
        }
        else
        {
            test.checkMessage = "File NOT existe";
        }
        t.position = originalPosition;
        return filename;
	}

    private static void WriteToFile(string s, string filename)
    {
        // Passing false overwrites any existing file of the same name.
        using (StreamWriter sw = new StreamWriter(filename,false))
        {
            sw.Write(s);
        }
        test.writeMessage = "File created: " + filename;
    }
}
