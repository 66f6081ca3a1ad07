/*
 * Unity component that keeps a bag of values keyed by object on its GameObject; adding an existing
 * key overwrites it, and reading a missing key returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControllerExt : MonoBehaviour {

    Dictionary<object, object> paramDic = new Dictionary<object, object>();

    public void addParam(object key, object param) {
        paramDic[key] = param;
    }

    public object getParam(object key) {
        object outValue;
        paramDic.TryGetValue(key, out outValue);
        return outValue;
    }
    
    public void Clear() {
        paramDic.Clear();
    }
}
