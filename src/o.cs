/*
 * Declares an empty internal class o with no members.
 */
using UnityEngine;

internal class o {
}
