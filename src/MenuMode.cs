/*
 * Menu modes: READ_WRITE is 0, READ_ONLY 1, EDITOR_TEST 2.
 */
using UnityEngine;

public enum MenuMode {
   READ_WRITE = 0,
   READ_ONLY = 1,
   EDITOR_TEST = 2
}
