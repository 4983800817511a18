/*
 * Callback signatures that receive a GameObject, a WWW request, a Texture or a server response.
 */
using UnityEngine;

public delegate void AsyncGameObjectLoad(GameObject obj);

public delegate void AsyncTaskCallBack(WWW www);

public delegate void AsyncTextureLoad(Texture tex);

public delegate void ServerCallback(sServerResponse response);
