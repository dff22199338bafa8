/*
 * Static helpers that pick out the packages of a library that the current asset mode uses, build
 * asset bundle file names, and build placeholder libraries for deletion. The list and array
 * overloads each feed the single-library overload, which appends into one shared result list and
 * stamps each chosen package with its owning library and deletion flag. Server and cached file
 * names both join the package lookup ID and the current asset platform, but only the server name
 * carries the bundle version. Deletion placeholders get lookup IDs ending in "_PENDING_DELETION",
 * which the cached-name builder removes again.
 */
namespace Altetia.AssetManagement {
	using UnityEngine;
	using System.Collections.Generic;
	using Altetia.Project;

	public static class AssetManagerUtil {
		/// <summary>
		/// Matched packages are changed in place, so the caller's PackageVO objects keep the new
		/// LibraryVO and deletion flag. Output order follows the dictionary's enumeration, not the
		/// fallback order.
		/// </summary>
		public static List<PackageVO> GetRelevantPackageVOs(LibraryVO _libVO, List<PackageVO> _returnedPackages = null) {
			if (_returnedPackages == null) {
				_returnedPackages = new List<PackageVO>();
			}
			
			// A null library returns the supplied (or new empty) list unchanged instead of
			// throwing.
			if (_libVO == null) {
				return _returnedPackages;
			}
			
			AssetModeVO mode = AssetManager.Instance.CurrentAssetMode;
			PackageVO packageVO = null;

			foreach (KeyValuePair<string, PackageVO> kvp in _libVO.Packages) {
				packageVO = kvp.Value;
				
				if (mode.PackageFallbackOrder.Contains(packageVO.Key)) {
					packageVO.LibraryVO = _libVO;
					packageVO.IsPrimedForDeletion = _libVO.IsPrimedForDeletion;
					_returnedPackages.Add(packageVO);
				}
			}

			return _returnedPackages;
		}

		/// <summary>
		/// A null list throws, while a null element is skipped by the single-library overload.
		/// Results pile up in the one list and duplicates are kept.
		/// </summary>
		public static List<PackageVO> GetRelevantPackageVOs(List<LibraryVO> _libVOs, List<PackageVO> _returnedPackages = null) {
			if (_returnedPackages == null) {
				_returnedPackages = new List<PackageVO>();
			}

			int numLibs = _libVOs.Count;

			for (int i = 0; i < numLibs; ++i) {
				GetRelevantPackageVOs(_libVOs[i], _returnedPackages);
			}
			
			return _returnedPackages;
		}

		/// <summary>
		/// Behaves the same as the list overload.
		/// </summary>
		public static List<PackageVO> GetRelevantPackageVOs(LibraryVO[] _libVOs, List<PackageVO> _returnedPackages = null) {
			if (_returnedPackages == null) {
				_returnedPackages = new List<PackageVO>();
			}

			int numLibs = _libVOs.Length;

			for (int i = 0; i < numLibs; ++i) {
				GetRelevantPackageVOs(_libVOs[i], _returnedPackages);
			}
			
			return _returnedPackages;
		}
		
		public static string SanitizeLoadedGameObjectName(string _name) {
			return RuntimePathConstants.REGEX_LoadedGameObjectNameSanitizer.Replace(_name, string.Empty);
		}

		public static string GetAssetBundleServerFileName(PackageVO _packageVO) {
			// Example: lookup "Lib_Pkg", platform "X", version 3 gives "Lib_Pkg_X_3.unity3d".
			return _packageVO.PackageLookupID + "_" + AssetManager.Instance.CurrentAssetPlatform + "_" + _packageVO.AssetBundle.Version + ".unity3d";
		}
		
		public static string GetAssetBundleCachedFileName(PackageVO _packageVO) {
			string packageLookupID = _packageVO.PackageLookupID;

			// If the package is primed for deletion, strip it out
			if (_packageVO.IsPrimedForDeletion) {
				// Example: "Lib_Pkg_PENDING_DELETION" becomes "Lib_Pkg", so the name is
				// "Lib_Pkg_X.unity3d". Replace removes every occurrence.
				packageLookupID = packageLookupID.Replace("_PENDING_DELETION", string.Empty);
			}

			return packageLookupID + "_" + AssetManager.Instance.CurrentAssetPlatform + ".unity3d";
		}

		public static LibraryVO PrimeLibraryVOForDeletion(string _libraryKey) {
			LibraryVO libraryVO = new LibraryVO();
			libraryVO.IsPrimedForDeletion = true;
			libraryVO.Key = _libraryKey;
			libraryVO.Packages = new Dictionary<string, PackageVO>();

			AssetModeVO mode = AssetManager.Instance.CurrentAssetMode;
			int numPackages = mode.PackageFallbackOrder.Count;
			string packageKey = null;
			PackageVO packageVO = null;

			// Prime all packages (except BUILT_IN, because we could never delete it anyway) for deletion
			for (int i = 0; i < numPackages; ++i) {
				packageKey = mode.PackageFallbackOrder[i];

				if (packageKey == "PackageKInternal") {
					continue;
				}
				
				packageVO = new PackageVO();
				packageVO.IsPrimedForDeletion = true;
				packageVO.Key = packageKey;
				packageVO.Type = AssetPackageTypeEnum.EXTERNAL;
				packageVO.Assets = new Dictionary<string, AssetVO>();
				packageVO.AssetBundle = new AssetBundleVO();
				packageVO.PackageLookupID = libraryVO.Key + "_" + packageVO.Key + "_PENDING_DELETION";

				// Dictionary.Add throws if the fallback order lists the same key twice.
				libraryVO.Packages.Add(packageVO.Key, packageVO);
			}

			return libraryVO;
		}
	}
}
