/*
 * Builds all orderings and all selections of an array's elements, each returned as a new array in
 * a list. Full permutations swap elements in place, recurse on the rest and swap back, copying the
 * array at each leaf. k-permutations first take every k-element combination and then permute each
 * one. An out-of-range index or a k above the array length returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PermutationAndCombination<T>
{
    //首先实现一个字句，该功能为交换两个变量引用
    public static void Swap(ref T a, ref T b)
    {
        T tmp = a;
        a = b;
        b = tmp;
    }


    //使用递归方法获取排列的结果保存到list
    //t代表要排列的数组   startIndex代表要排列的数据的便签开头   endIndex代表要排列的数据的结尾
    private static void GetPermutation(ref List<T[]> list, T[] t, int startIndex, int endIndex)
    {
        //如果开头和结尾是相同的一个数字，就直接将其添加到容器容器中，返回值类型是List<T[]>
        if (startIndex == endIndex)
        {
            if (list == null)
            {
                list = new List<T[]>();
            }
            // Copies the whole array, so positions outside startIndex..endIndex appear unchanged
            // in every result.
            T[] newT = new T[t.Length];
            t.CopyTo(newT, 0);
            list.Add(newT);
        }
        else
        {
            //对其开头进行递归，递归时用下标进行记录，直到递归到结束位置
            //递归到结束位置之后，使用传入的参数对其进行排序
            for (int i = startIndex; i <= endIndex; i++)
            {
                // Swapping back after the recursive call restores t, so each loop turn starts from
                // the same order and the caller's array ends unchanged; for {a,b,c} the leaves
                // come out as abc, acb, bac, bca, cba, cab.
                Swap(ref t[startIndex], ref t[i]);
                GetPermutation(ref list, t, startIndex + 1, endIndex);
                Swap(ref t[startIndex], ref t[i]);
            }
        }
    }

    //对上述方法进行调用，上方的方法中据需要传一个列表，而该方法只需要一个数组
    //因为要进行排列组合，因此可以直接就进行排列，传停止点位置参数
    public static List<T[]> GetPermutation(T[] t, int startIndex, int endIndex)
    {
        // An empty array passes this check with endIndex -1, then the recursion's loop runs zero
        // times and the list comes back empty.
        if (startIndex < 0 || endIndex > t.Length - 1)
        {
            return null;
        }
        List<T[]> list = new List<T[]>();
        GetPermutation(ref list, t, startIndex, endIndex);
        return list;
    }

    //很简单，也是使用下标来表示索引，将数组t进行排序，对其索引进行查找
    public static List<T[]> GetPermutation(T[] t)
    {
        return GetPermutation(t, 0, t.Length - 1);
    }

    //求排列数，传入数组以及一个代表排列的数据数量的数据
    //t代表排列的数组   n代表排列数（排列的数据数量）
    public static List<T[]> GetPermutation(T[] t, int n)
    {
        if (n > t.Length)
        {
            return null;
        }

        List<T[]> list = new List<T[]>();
        List<T[]> listGather = GetCombination(t, n);
        for (int i = 0; i < listGather.Count; i++)
        {
            List<T[]> listSub = new List<T[]>();
            // Each combination is permuted over all its n slots, giving C(len,n)·n! arrays; n of 0
            // yields one empty combination whose permutation loop adds nothing, so the result is
            // empty.
            GetPermutation(ref listSub, listGather[i], 0, n - 1);
            list.AddRange(listSub);
        }
        return list;
    }

    //求组合数
    public static List<T[]> GetCombination(T[] t, int n)
    {
        if (t.Length < n)
        {
            return null;
        }
        int[] b = new int[n];
        List<T[]> list = new List<T[]>();
        if (n == 0)
        {
            // the one combination of none
            list.Add(new T[0]);
            return list;
        }
        GetCombination(ref list, t, t.Length, n, b, n);
        return list;
    }

    /// <summary>
    /// 求组合数
    /// </summary>
    /// <param name="list">用于保存组合数据的列表</param>
    /// <param name="t">用于求组合的数据数组</param>
    /// <param name="n">数组长度</param>
    /// <param name="m">组合数据个数</param>
    /// <param name="b">暂存所选元素下标的数组</param>
    /// <param name="M">组合数据个数</param>
    private static void GetCombination(ref List<T[]> list, T[] t, int n, int m, int[] b, int M)
    {
        // Fills b from its last slot backwards: slot m-1 takes index i-1, and the recursive call
        // picks the earlier slots only from indices below it, so indices rise within each
        // combination; for three elements and n of 2 the index sets come out as {1,2}, {0,2},
        // {0,1}.
        for (int i = n; i >= m; i--)
        {
            b[m - 1] = i - 1;
            if (m > 1)
            {
                GetCombination(ref list, t, i - 1, m - 1, b, M);
            }
            else
            {
                if (list == null)
                {
                    list = new List<T[]>();
                }
                T[] temp = new T[M];
                for (int j = 0; j < b.Length; j++)
                {
                    temp[j] = t[b[j]];
                }
                list.Add(temp);
            }
        }
    }
}
