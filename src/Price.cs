/*
 * A serializable record of four values, with a price paired to each of the first three.
 */
using UnityEngine;

[System.Serializable]
public class Price
{
    public int value1;
    public int price1;

    public int value2;
    public int price2;

    public int value3;
    public int price3;

    public int value4;

}
