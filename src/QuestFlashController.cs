/*
 * Declares an empty MonoBehaviour with no fields or methods, so attaching it does nothing.
 */
using UnityEngine;

using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using pumpkin.filters;
using pumpkin.util;
using pumpkin.geom;
using pumpkin.data;
using pumpkin.swf;
using pumpkin.media;
using pumpkin.system;

public class QuestFlashController : MonoBehaviour 
{
}
