/*
 * Plain data holders that link walls and their end nodes in both directions, with flags for
 * connection state and for whether a wall may be searched again.
 */
using System.Collections.Generic;
using UnityEngine;



class WallNode 
{
    public Vector3 Position;
    public bool isConnect;
    public List<Wall> WallList;//过此节点的墙的列表

    public WallNode()
    {
        isConnect = false;
    }
}
class Wall
{
    public GameObject wall;
    public List<WallNode> NodeList;//端点的列表,计算最近的端点
    public bool isCanSearchAgain;

    public Wall()
    {
        isCanSearchAgain = true;
    }
}
