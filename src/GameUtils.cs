/*
 * Two static helpers. The first walks a destination transform tree and copies world position and
 * rotation from the same-named children of a source tree, optionally putting rigidbodies to sleep.
 * The second returns the lowercase hex MD5 of a string's UTF-8 bytes.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class GameUtils{


//Copies transform to  dst
	public static void CopyTransformsRecurse(Transform src, Transform dst, bool sleep)
	{
		dst.position = src.position;
		dst.rotation = src.rotation;
		if (sleep && dst.gameObject.GetComponent<Rigidbody>()!=null)
		{
			dst.gameObject.GetComponent<Rigidbody>().Sleep();
		}

		foreach (Transform child in dst) {
			// Matching is by name among the direct children of src. A dst child with no same-named
			// src child keeps its pose, and so does its whole subtree.
			var curSrc = src.Find(child.name);
			if (curSrc) {
				CopyTransformsRecurse(curSrc, child, sleep);
			}
		}
	}

    public static string GetMD5(string input)
    {
        // Use input string to calculate MD5 hash
        MD5 md5 = MD5.Create();
        byte[] inputBytes = Encoding.UTF8.GetBytes(input);
        byte[] hashBytes = md5.ComputeHash(inputBytes);

        // Convert the byte array to hexadecimal string
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // The x2 format gives two lowercase hex digits per byte, so the 16-byte digest becomes
            // a 32-character string.
            sb.Append(hashBytes[i].ToString("x2"));
        }
        return sb.ToString();
    }
}
