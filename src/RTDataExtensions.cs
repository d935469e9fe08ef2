/*
 * Extension methods that store Unity vectors in real-time data as RTVector values at a numbered
 * index and read them back. The setters return the same data object for chaining. The getters
 * return null when the index holds no vector or, for three or four components, when the stored
 * vector lacks the last component.
 */
using UnityEngine;
//create Vector3 and Vector2 extensions for RTData so we can Get/Set

using GameSparks.RT;

/// <summary>
/// Give RTData the ability to get and set Vector2 and Vector3 data.
/// </summary>
public static class RTDataExtensions
{
    #region Vector2
    //vector2 extensions
    public static RTData SetVector2(this RTData data, uint index, Vector2 vector2)
    {
        data.SetRTVector(index, new RTVector(vector2.x, vector2.y));
        return data;
    }

    public static Vector2? GetVector2(this RTData data, uint index)
    {
        if(data.GetRTVector(index).HasValue)
        {
            RTVector rtVect = data.GetRTVector(index).Value;
            // x and y are read with .Value, so a stored vector missing either one would throw,
            // while any z or w is dropped.
            return new Vector2(rtVect.x.Value, rtVect.y.Value);
        }
        else
        {
            return null;
        }

    }

    #endregion

    #region Vector3
    //vector 3 extensions
    public static RTData SetVector3(this RTData data, uint index, Vector3 vector3)
    {
        data.SetRTVector(index, new RTVector(vector3.x, vector3.y, vector3.z));
        return data;
    }

    public static Vector3? GetVector3(this RTData data, uint index)
    {
        if (data.GetRTVector(index).HasValue)
        {
            RTVector rtVect = data.GetRTVector(index).Value;
            // A vector written by SetVector2 has no z, so reading it back as a Vector3 returns
            // null rather than a partial vector.
            if (!rtVect.z.HasValue)
                return null;
            else
                return new Vector3(rtVect.x.Value, rtVect.y.Value, rtVect.z.Value);
        }
        else
        {
            return null;
        }

    }
    #endregion

    #region Vector4
    //vector 4 extensions
    public static RTData SetVector4(this RTData data, uint index, Vector4 vector4)
    {
        data.SetRTVector(index, new RTVector(vector4.x, vector4.y, vector4.z, vector4.w));
        return data;
    }

    public static Vector4? GetVector4(this RTData data, uint index)
    {
        if (data.GetRTVector(index).HasValue)
        {
            RTVector rtVect = data.GetRTVector(index).Value;
            // Only w is checked. z is still read with .Value and must also be present.
            if (!rtVect.w.HasValue)
                return null;
            else
                return new Vector4(rtVect.x.Value, rtVect.y.Value, rtVect.z.Value, rtVect.w.Value);
        }
        else
        {
            return null;
        }

    }
    #endregion
}
