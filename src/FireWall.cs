/*
 * Builds a creeping row of fire. A second after start it lays emission points one unit apart along
 * the line between two named scene markers, dropping each onto whatever a downward raycast hits.
 * Every moveForwardTime seconds it then steps both markers toward their end markers and lays a
 * fresh row. GeneratePoints and MoveForward schedule each other, and nothing in this class ends
 * that cycle.
 */
using UnityEngine;

public class FireWall : MonoBehaviour
{
    public float moveForwardTime = 1f;
    private EffectTrackerBehaviour effectBehaviour;
    private Transform firewallLeft;
    private Transform firewallRight;
    private Transform firewallEndLeft;
    private Transform firewallEndRight;
    private float dist;
    private Vector3 dir;
    
    // Use this for initialization
    void Start()
    {
        effectBehaviour = GetComponent<EffectTrackerBehaviour>();
        firewallLeft = GameObject.Find("Firewall LeftPoint").transform;
        firewallRight = GameObject.Find("Firewall RightPoint").transform;
        firewallEndLeft = GameObject.Find("Firewall LeftEndPoint").transform;
        firewallEndRight = GameObject.Find("Firewall RightEndPoint").transform;
        
        // Sets the number of points per row: one per whole unit of width, so a 7.8-unit gap gives
        // 7 points (i = 0..6).
        dist = Vector3.Distance(firewallLeft.position, firewallRight.position);
        // Points from the right marker toward the left. dist and dir are set only here, so every
        // later row keeps the first width and heading even as the markers move.
        dir = (firewallLeft.position - firewallRight.position).normalized;
        
        Invoke("GeneratePoints", 1f);
    }

    private void GeneratePoints()
    {
        for (int i = 0; i < (int)dist; i++)
        {
            Vector3 point = firewallRight.position + dir * i;
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(point, Vector3.down, out hit)) effectBehaviour.AddEmissionPoint(new Vector3(point.x, point.y - hit.distance, point.z), moveForwardTime);
            else effectBehaviour.AddEmissionPoint(point);
        }

        Invoke("MoveForward", moveForwardTime);
    }

    private void MoveForward()
    {
        print("moving forward");
        // Adding a normalized vector advances each marker one world unit per step, whatever gap
        // remains: a marker 5 units from its end arrives after 5 steps.
        firewallLeft.position = firewallLeft.position + (firewallEndLeft.position - firewallLeft.position).normalized;
        firewallRight.position = firewallRight.position + (firewallEndRight.position - firewallRight.position).normalized;
        GeneratePoints();
    }
}
