/*
 * Gathers the Android asset locations as string constants built by joining folder pieces, plus two
 * regular expressions that strip markers from loaded object and asset names. Because the paths are
 * concatenated constants, changing one folder or PLATFORM changes every path built from it.
 */
using UnityEngine;

using Altetia.Util;

namespace Altetia.Project
{
	public static class RuntimePathConstants
	{
		/// <summary>
		/// Folded into the bundle and lookup paths below, so all of them point at the ANDROID
		/// folder.
		/// </summary>
		public const string PLATFORM							= "ANDROID";
		
		// Source properties
		public const string KEYWORD_Library						= "Library";
		public const string KEYWORD_Package						= "Package";
		public const string KEYWORD_InternalResources			= "Resources";
		
		public const string EXTENSION_VO						= ".txt";
		public const string EXTENSION_AssetBundle				= ".unity3d";
		public const string EXTENSION_Prefab					= ".prefab";
		
		/// <summary>
		/// Matches each "_KProc" or literal "(Clone)"; replacing matches with an empty string turns
		/// "Hero_KProc(Clone)" into "Hero". ID_ProcessedPrefab is a constant, so using it here
		/// before its declaration is valid.
		/// </summary>
		public static readonly System.Text.RegularExpressions.Regex REGEX_LoadedGameObjectNameSanitizer	= new System.Text.RegularExpressions.Regex("(" + ID_ProcessedPrefab + "|" + @"\(Clone\))");
		/// <summary>
		/// Case-sensitive and unanchored, so "Button2X(Clone)" becomes "Button" when matches are
		/// replaced with an empty string, and a "1X", "2X" or "4X" anywhere in a name is removed
		/// too.
		/// </summary>
		public static readonly System.Text.RegularExpressions.Regex REGEX_AssetNameStripper					= new System.Text.RegularExpressions.Regex(@"(1X|2X|4X|\(Clone\))");

		public const string LIBRARY_PROCESSED_PREFABS			= "LibraryProcessedPrefabs";
		
		public const string PACKAGE_KINTERNAL					= "PackageKInternal";
		
		public const string ID_ProcessedPrefab					= "_KProc";
		
		public const string RESOURCE_AltetiaProjectSettings		= "AltetiaProjectSettings";
		public const string RESOURCE_AssetManagerVO				= "KIAssetManagerVO";
		
		
		// Asset paths
		public const string FOLDER_Assets						= "Assets/";
		public const string FOLDER_App							= "App/";
		public const string FOLDER_AltetiaProjectSpecificInternal= "AltetiaProjectSpecificInternal/";
		
		public const string FOLDER_GeneratedAssetBundles		= "K0GeneratedAssetBundles/";
		public const string FOLDER_StreamingAssets				= "StreamingAssets/";
		public const string FOLDER_InitialAssetLibraries		= "InitialAssetLibraries/";
		
		public const string FOLDER_Obj							= "obj/";
		public const string FOLDER_KInternal					= "KInternal/";
		
		public const string FILENAME_AssetManagerVO				= "KIAssetManagerVO.txt";
		
		public const string FILENAME_AltetiaUserSettingsVO		= "AltetiaUserSettings.txt";
		
		/// <summary>
		/// Resolves to "Assets/App/K0GeneratedAssetBundles/ANDROID/".
		/// </summary>
		public const string PRPATH_GeneratedAssetBundles				= FOLDER_Assets + FOLDER_App + FOLDER_GeneratedAssetBundles + PLATFORM + "/";
		/// <summary>
		/// Resolves to "Assets/StreamingAssets/K0GeneratedAssetBundles/ANDROID/".
		/// </summary>
		public const string PRPATH_GeneratedStreamingAssetBundles		= FOLDER_Assets + FOLDER_StreamingAssets + FOLDER_GeneratedAssetBundles + PLATFORM + "/";
		
		public const string PRPATH_AltetiaProjectSpecificInternal		= FOLDER_Assets + FOLDER_AltetiaProjectSpecificInternal;
		
		/// <summary>
		/// Resolves to "Assets/AltetiaProjectSpecificInternal/Resources/".
		/// </summary>
		public const string PRPATH_AltetiaInitialResources				= PRPATH_AltetiaProjectSpecificInternal + KEYWORD_InternalResources + "/";
		public const string PRPATH_AltetiaInitialAssetLibrariesLookup	= PRPATH_AltetiaInitialResources + FOLDER_InitialAssetLibraries + PLATFORM + "/";

		/// <summary>
		/// Has no "Assets/" prefix, so it resolves to "obj/KInternal/".
		/// </summary>
		public const string PRPATH_ObjKInternal							= FOLDER_Obj + FOLDER_KInternal;

		/// <summary>
		/// Resolves to
		/// "Assets/AltetiaProjectSpecificInternal/Resources/InitialAssetLibraries/ANDROID/KIAssetManagerVO.txt".
		/// </summary>
		public const string PRFILEPATH_AssetManagerVO					= PRPATH_AltetiaInitialAssetLibrariesLookup + FILENAME_AssetManagerVO;
		
		/// <summary>
		/// Resolves to "obj/KInternal/AltetiaUserSettings.txt", a path relative to the working
		/// directory.
		/// </summary>
		public const string PRFILEPATH_AltetiaUserSettingsVO				= PRPATH_ObjKInternal + FILENAME_AltetiaUserSettingsVO;
	}
}
