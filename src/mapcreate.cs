/*
 * Fills a grid of map tiles from a list of free positions. InitiaLiseList must run first;
 * instantemap then takes positions in order until none remain, placing a random prefab at each
 * under a scene object found by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapcreate : MonoBehaviour
{

    public GameObject[] mapgrid;

    //目前为止没有进入地图实例化的地图列表。
    List<Vector3> gridPosition = new List<Vector3>();

    void Awake()
    {
        
    }

    private void InitiaLiseList(int columns, int rows)
    {
        gridPosition.Clear();

        // Edges are skipped, so a 10 by 10 call stores x and y from 1 to 8, giving 64 positions.
        for (int i = 1; i < columns - 1; i++)
        {
            for (int j = 1; j < rows - 1; j++)
            {
                gridPosition.Add(new Vector3(i, j, 0f));
            }
        }
        Debug.Log("地图位置储存完毕。");
    }
    //随机位置找出。
    Vector3 RandomPosition()
    {
        // Picking and then removing means no position is returned twice; the list must be
        // non-empty.
        int randomIndex = Random.Range(0, gridPosition.Count);
        Vector3 randomPosition = gridPosition[randomIndex];
        gridPosition.RemoveAt(randomIndex);
        return randomPosition;
    }

    Vector3 OrderPosition()
    {
        Vector3 firstPosition = gridPosition[0];
        gridPosition.RemoveAt(0);
        return firstPosition;
    }
    void instantemap()
    {
        InitiaLiseList(10, 10);   //洗牌完毕后，可以知道每个map的生成位置。

        while (gridPosition.Count > 0)
        {
            //随机地图
            GameObject map = mapgrid[Random.Range(0, mapgrid.Length)];
            //随机生成地图
            GameObject mapobject = Instantiate(map, OrderPosition(), Quaternion.identity);
            mapobject.transform.parent = GameObject.Find("云外村").transform;
        }
        Debug.Log("地图实例化完毕。");
    }

}
