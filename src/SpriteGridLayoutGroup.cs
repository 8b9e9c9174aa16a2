/*
 * Lays out every SpriteGrid child in rows centred on this object's position and recomputes the
 * layout every frame. Refresh gathers the children again and Do places them. Only the
 * FixedColumnCount mode sets positions: num is the number of elements per row, and the last row
 * holds the remainder, starting at the same left edge.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 精灵网格布局组件------用于管理精灵摆放的位置
/// </summary>
public class SpriteGridLayoutGroup : MonoBehaviour
{
    /// <summary>
    /// 像素单位---用于统一元素之间的间距（每个Grid的像素单位不一致，可能导致视觉上的不一致，因此需要确保所有Grid的像素单位是一致的）
    /// </summary>
    public int pixelUnit = 100;
    /// <summary>
    /// 限制模式
    /// FixedColumnCount:指定布局中每一行中元素的数量
    /// FixedRowCount:指定布局中每一列个元素的数量
    /// </summary>
    public Constraint constraint = Constraint.FixedColumnCount;
    /// <summary>
    /// 行数或者列数的个数
    /// </summary>
    [Range(1, 20)]
    public int num = 1;

    /// <summary>
    /// Cell spacing in pixels, divided by pixelUnit to get world units; 100 by 100 with a pixelUnit
    /// of 100 puts cell centres one unit apart.
    /// </summary>
    public Vector2 CellSize = new Vector2(100, 100);
    /// <summary>
    /// 元素数组
    /// </summary>
    public List<SpriteGrid> elements = new List<SpriteGrid>();
    /// <summary>
    /// 编辑器模式下（不运行）增加，每次更改属性时发生
    /// </summary>
    private void OnValidate()
    {
    }
    /// <summary>
    /// 更新布局
    /// </summary>
    private void Update()
    {
        // Because this runs every frame, any manual moves of the children are overwritten.
        Refresh();
    }
    /// <summary>
    /// 更新布局
    /// </summary>
    public void Refresh()
    {
        // GetComponentsInChildren also returns a SpriteGrid on this object itself, and by default
        // it skips inactive children, so those are neither counted nor moved.
        elements = new List<SpriteGrid>(this.GetComponentsInChildren<SpriteGrid>());
        Do();
    }

    /// <summary>
    /// 布局计算
    /// </summary>
    private void Do()
    {

        if (elements.Count == 0)
            return;
        Vector2 end_cellSize = this.CellSize;
        end_cellSize.x = end_cellSize.x / pixelUnit;
        // pixelUnit is promoted to float, so nothing is rounded; a pixelUnit of 0 gives infinite
        // sizes.
        end_cellSize.y = end_cellSize.y / pixelUnit;
        //列优先
        if (constraint == Constraint.FixedColumnCount)
        {
            Vector2 size = GetAllElementsSize();
            //总行数
            int num_row = (elements.Count - 1) / num + 1;
            //元素的下标
            int index = 0;
            // 左上角原点
            Vector3 origin = Vector3.zero;
            // The origin is the centre of the top-left cell. With num 3 and a one-unit cell, x
            // starts one unit left of this object; 7 elements make (7-1)/3+1 = 3 rows, so y starts
            // one unit above it.
            origin.x = this.transform.position.x - end_cellSize.x * (num - 1) / 2;
            origin.y = this.transform.position.y + end_cellSize.y * (num_row - 1) / 2;
            //行
            for (int row = 0; row < num_row; row++)
            {
                // 一行的个数
                // 如果是最后一行:视情况而定
                // 否则：
                int num_eachLength = row == num_row - 1 ? (elements.Count - 1) % num + 1 : num;
                // 每一行的左上角原点
                Vector3 origin_eachLength = Vector3.zero;
                origin_eachLength.x = origin.x;
                // Each row moves down one cell height. In the example the last row holds (7-1)%3+1
                // = 1 element and starts at the same left edge, so it is not centred.
                origin_eachLength.y = origin.y - end_cellSize.y * row;
                //列
                for (int col = 0; col < num_eachLength; col++)
                {
                    Vector3 position = Vector3.zero;
                    position.x = origin_eachLength.x + end_cellSize.x * col;
                    position.y = origin_eachLength.y;
                    // The position is set in world space, and z is always 0.
                    elements[index].transform.position = position;


                    index++;
                }

            }
        }

    }
    /// <summary>
    /// 获取范围内所有元素的大小
    /// </summary>
    /// <returns></returns>
    public Vector2 GetAllElementsSize()
    {
        return CellSize * num;
    }








    public enum Constraint
    {
        FixedColumnCount,
        FixedRowCount,
    }
    public enum ChildAlignment
    {
        UperLeft, UperCenter, UperRight,
        MiddleLeft, MiddleCenter, MiddleRight,
        LowerLeft, LowerCenter, LowerRight,
    }

}
