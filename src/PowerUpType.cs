/*
 * Enumerates three power-up kinds; NULL is the default zero value.
 */
using UnityEngine;

public enum PowerUpType
{
    NULL,
    SPEEDBOOST,
    ZOOMOUT
}
