/*
 * Base component for platform asset swapping that shares a static, process-wide cache of shaders
 * looked up by name.
 */
using Altetia.Core;
using System.Collections.Generic;
using UnityEngine;

namespace Altetia.AssetManagement
{
	public abstract class AbstractAssetPlatformSwapper : KMonoBehaviour
	{
		private static Dictionary<string, Shader> sz_ShaderLookup = new Dictionary<string, Shader>();

		protected void UpdateShaders()
		{
		}

		/// <summary>
		/// The first lookup of a name calls Shader.Find and caches its result, even when that
		/// result is null.
		/// </summary>
		public static Shader GetCachedShader(string _shaderName)
		{
			Shader shader;
			if(sz_ShaderLookup.ContainsKey(_shaderName)) {
				shader = sz_ShaderLookup[_shaderName];
			} else {
				shader = Shader.Find(_shaderName);
				sz_ShaderLookup.Add(_shaderName, shader);
			}
			return shader;
		}

		public static void SwapShader(GameObject _gameObject)
		{
		}
	}
}
