/*
 * Holds grid coordinates: APoint pairs x and y with a TILEDMAP_TYPE tag that only its copy
 * constructor and toString read, and XyData is a bare x/y pair.
 */
using UnityEngine;
public class APoint
{
    public int x;
    public int y;

    private TILEDMAP_TYPE type;

    public APoint(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public APoint(int x, int y, TILEDMAP_TYPE type)
    {
        this.x = x;
        this.y = y;
        this.type = type;
    }

    public APoint(APoint p)
    {
        this.x = p.x;
        this.y = p.y;
        this.type = p.type;
    }

    /// <summary>
    /// Compares x and y only and ignores type, so (3,4) equals (3,4) whatever their types; a null
    /// argument gives false.
    /// </summary>
    public bool equals(APoint o)
    {
        if (o == null)
        {
            return false;
        }
        if (o.x == this.x && o.y == this.y)
        {
            return true;
        }

        return false;
    }

    public string toString()
    {
        return "x:" + x + "    y:" + y + "    type:" + type;
    }
}



public class XyData
{
    public int x;
    public int y;

    public XyData(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
