//*  Trail for the enemy, this script handles the trail used for the enemy.
using UnityEngine;
using System.Collections.Generic;

//* The concept of this script is that the trail is uppon the enemy character.
//* Everytime you want to start it, call TrailStart; the delay before the start, the lifetime
//* of the trail and its colors are set on the public fields.

[RequireComponent(typeof(MeshFilter))]
public class Trail3D : MonoBehaviour
{
    public  bool    isRelative;         //* Turn on / off the relativity 
    public  GameObject  root;           //* We need to have GameObject root of enemy
    public  float   delayedStart;       //* Delay time on starting the trail

    private float   start;              //* private start timer init in Start()
    public  float   height  =   2.0f;   //* Height of the trail
    public  float   time    =   2.0f;   //* lifetime of the trail sections
    public  float   minDistance =   0.1f;//* min distance between two trail sections
    public  Color   startColor  =   Color.white;        //* start color
    public  Color   endColor    =   new Color(1,1,1,0); //* end color

    private class   TrailSection
    {
        public  Vector3 point;  //* world point of the TrailSection
        public  Vector3 upDir;  //* up direction of the TrailSection
        public  float   time;   //* time of the TrailSection
    }

    List<TrailSection>  sections    =   new List<TrailSection>();   //* List of given sections
    private Vector3 prevPosition    =   Vector3.zero;
    private Vector3 parentPosition  =   Vector3.zero;
    
    void Start()
    {
        // A negative value means idle; Update counts down only while start is above zero.
        start   =   -1;         //* negative start timer
        prevPosition    =   root.transform.position;
    }

    void Update()
    {
        if(start    >   0)      //* if start timer is positive, substract deltatime
        {
            start   -=  Time.deltaTime;
            // This enables the renderer of an object found by the name "Trail", not this object's
            // renderer. A delayedStart of 0 or less never reaches this line.
            if(start    <=  0)  
                GameObject.Find("Trail").GetComponent<MeshRenderer>().enabled  =   true;    //* when start timer reaches 0, active trail (based on Enemy_03_Pot prefab)
        }
    }

    public  void    TrailStart()
    {
        start   =   delayedStart;   //* Function called from outside to trigger the trail when we want, with custom delay also
    }

    void LateUpdate()
    {
        //* obtain all the points for the trail
        Vector3 position    =     transform.position;
        parentPosition  =   root.transform.position;
        float currTime  =   Time.time;
        // sections[0] is the newest and the last entry the oldest, so expired sections are removed
        // from the end until one is younger than time seconds.
        while (sections.Count > 0 && currTime > (((TrailSection)(sections[sections.Count - 1])).time + time))
            sections.RemoveAt(sections.Count - 1);

        // A section is added only when the newest one is more than minDistance away; comparing
        // squared lengths avoids a square root (0.1 is compared as 0.01).
        if (sections.Count == 0 || (((TrailSection)(sections[0])).point - position).sqrMagnitude > minDistance * minDistance)
        {
            TrailSection section    =   new TrailSection();
            section.point   =   position;
            section.upDir    =     transform.TransformDirection(Vector3.up);
            section.time    =   currTime;
            sections.Insert(0, section);
        }
        // Shifts every stored point, including the one just added, by how far root moved since
        // last frame, so the trail moves with the enemy.
        if(isRelative)
            for (int i = 0; i < sections.Count; i++)
                sections[i].point +=  parentPosition - prevPosition;
        prevPosition    =   parentPosition;

        //* mesh trail style decorator
        MeshFilter meshFilter   =   GetComponent<MeshFilter>();
        Mesh mesh   =   meshFilter.mesh;
        mesh.Clear();
        // Fewer than two sections cannot form a quad; the mesh stays cleared and nothing draws.
        if (sections.Count < 2)
            return;
        Vector3[]   vertices    =   new Vector3[sections.Count * 2];
        Color[] colors  =   new Color[sections.Count * 2];
        Vector2[]   uvs =   new Vector2[sections.Count * 2];
        TrailSection    lastSection =   (TrailSection)sections[0];
        Matrix4x4   localSpace  =   transform.worldToLocalMatrix;
        for (int i = 0; i < sections.Count; i++)
        {
            lastSection =   (TrailSection)sections[i];
            float   time = 0;
            // Age scaled to 0..1 over the lifetime: with time 2, a section 0.5 s old gets 0.25,
            // used as both the U coordinate and the color blend. The newest section always uses 0.
            if (i != 0)
                time    =   Mathf.Clamp01((Time.time - lastSection.time) / this.time);
            Vector3 upVector    =   lastSection.upDir;
            vertices[i * 2]     =   localSpace.MultiplyPoint(lastSection.point);
            vertices[i * 2 + 1] =   localSpace.MultiplyPoint(lastSection.point + upVector * height);
            uvs[i * 2]          =   new Vector2(time, 0.0f);
            uvs[i * 2 + 1]      =   new Vector2(time, 1.0f);
            Color   color       =   Color.Lerp(startColor, endColor, time);
            colors[i * 2]       =   color;
            colors[i * 2 + 1]   =   color;
        }
        // Two triangles per pair of neighbouring sections: 5 sections give 4 quads, 8 triangles
        // and 24 indices.
        int[] triangles     =   new int[(sections.Count - 1) * 2 * 3];
        for (int i = 0; i < triangles.Length / 6; i++)
        {
            // Vertices 2i and 2i+1 are the bottom and top of section i; each quad joins them to
            // section i+1.
            triangles[i * 6]        =   i * 2;
            triangles[i * 6 + 1]    =   i * 2 + 1;
            triangles[i * 6 + 2]    =   i * 2 + 2;
            triangles[i * 6 + 3]    =   i * 2 + 2;
            triangles[i * 6 + 4]    =   i * 2 + 1;
            triangles[i * 6 + 5]    =   i * 2 + 3;
        }
        mesh.vertices   =   vertices;
        mesh.colors     =   colors;
        mesh.uv         =   uvs;
        mesh.triangles  =   triangles;
        prevPosition    =   parentPosition;
    }
}
