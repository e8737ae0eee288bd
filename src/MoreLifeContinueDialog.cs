/*
 * Adds nothing to MapContinueDialog and serves as the life dialog's own type.
 */
using UnityEngine;

public class MoreLifeContinueDialog : MapContinueDialog
{
}
