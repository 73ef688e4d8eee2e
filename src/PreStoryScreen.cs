/*
 * View with no behavior of its own; the splash loader shows it and waits for its instance.
 */
using UI;
using UnityEngine;

public class PreStoryScreen : View {
}
