/*
 * Two serializable data records: one pairs a row number with its coin objects, the other pairs a
 * column number with its cell objects and bug objects.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class CoinRow
{
 public int rowNo;
 public List<GameObject> bugCoins;
 public CoinRow (int rowNoDef, List<GameObject> bugCoinsDef) {
  bugCoins = new List<UnityEngine.GameObject>();
  rowNo = rowNoDef;
  // The field holds the caller's list itself, so later changes made through either reference show
  // up in both.
  bugCoins = bugCoinsDef;
 }


}

[Serializable]
public class Column
{
 public int columnNo;
 public List<GameObject> bugCells;
 public List<GameObject> bugs;
 public Column (int columnNoDef, List<GameObject> bugCellsDef, List<GameObject> bugsDef) {
  bugCells = new List<UnityEngine.GameObject>();
  bugs = new List<UnityEngine.GameObject>();
  columnNo = columnNoDef;
  bugCells = bugCellsDef;
  bugs = bugsDef;
 }


}
