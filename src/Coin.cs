/*
 * Component whose Start and Update callbacks contain no statements.
 */
using UnityEngine;
public class Coin : MonoBehaviour
{
    public void Start()
    {
    }

    public void Update()
    {
        
    }
}
