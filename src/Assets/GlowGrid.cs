/*
 * Spawns copies of glowglobe on a grid around the world origin at start, leaving the center empty.
 */
using UnityEngine;
using System;

[Serializable]
public class GlowGrid : MonoBehaviour
{

    public GameObject glowglobe;
    int distance = 35;
    // Use this for initialization
    public virtual void Start()
    {
        // Stepping by 5 gives x and y from -35 to 30 and z from 0 to 30.
        for (int xPos = -distance; xPos < distance; xPos += 5)
        {
            for (int yPos = -distance; yPos < distance; yPos += 5)
            {
                for (int zPos = 0; zPos < distance; zPos += 5)
                {
                    Vector3 modelPoint = new Vector3(xPos, yPos, zPos);
                    // Points nearer than 20 are skipped: (10,10,10) is about 17.3 away, while
                    // (20,0,0) gets a globe.
                    if (Vector3.Distance(modelPoint, Vector3.zero) >= 20)
                    {
                        Instantiate(glowglobe, new Vector3(xPos, yPos, zPos), Quaternion.identity);
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
