/*
 * Maps a culture code such as "en-US" to one of the flag sprites assigned in the Inspector.
 * GetFlagSprite lowercases the code and matches it against a fixed set of codes, several of which
 * share one flag, and any code it does not list yields unknownFlag.
 */
using UnityEngine;

public class Flags : MonoBehaviour {

    /// <summary>
    /// Returned for every code not listed in GetFlagSprite. This includes bare language codes whose
    /// only listed form carries a region, such as "ja", because only "ja-jp" is matched.
    /// </summary>
    public Sprite unknownFlag;

    public Sprite arFlag;
    public Sprite beFlag;

    public Sprite caFlag;
    public Sprite chFlag;
    public Sprite clFlag;
    public Sprite csFlag;

    public Sprite deFlag;
    public Sprite deAtFlag;

    public Sprite enFlag;
    public Sprite enAuFlag;

    public Sprite msMyFlag;

    public Sprite enUsFlag;

    public Sprite esMxFlag;
    public Sprite frFlag;
    public Sprite huFlag;

    public Sprite idFlag;
    public Sprite ilFlag;
    public Sprite inFlag;
    public Sprite itFlag;

    public Sprite jaFlag;
    public Sprite koFlag;
    public Sprite nlFlag;
    public Sprite plFlag;

    public Sprite ptBrFlag;
    public Sprite ruFlag;
    public Sprite seFlag;
    public Sprite trFlag;
    public Sprite zhFlag;
    public Sprite esFlag;

    void Start() {

    }

    void Update() {

    }

    /// <summary>
    /// culture must not be null, since ToLower is called on it directly. Matching ignores case
    /// because only the lowercased form is compared, so "EN-US" becomes "en-us" and returns
    /// enUsFlag.
    /// </summary>
    public Sprite GetFlagSprite(string culture ) {
        switch ( culture.ToLower() ) {

            case "en":
            case "en-gb":
                return enFlag;

            case "en-us":
                return enUsFlag;

            case "de":
            case "de-de":
                return deFlag;

            case "pl":
            case "pl-pl":
                return plFlag;

            // Different languages spoken in one country share that country's flag, so English,
            // French, Inuktitut and Mohawk in Canada all return caFlag.
            case "en-ca":
            case "fr-ca":
            case "iu-ca":
            case "moh-ca":
                return caFlag;

            case "fr":
            case "gsw-fr":
            case "br-fr":
            case "co-fr":
            case "fr-fr":
            case "oc-fr":
                return frFlag;

            case "es-mx":
                return esMxFlag;

            case "pt-br":
                return ptBrFlag;

            case "ja-jp":
                return jaFlag;

            case "ru":
            case "ru-ru":
            case "tt-ru":
                return ruFlag;

            case "en-au":
                return enAuFlag;

            case "it-it":
                return itFlag;

            case "es":
            case "es-es":
                return esFlag;

            case "id-id":
                return idFlag;

            case "es-ar":   return arFlag;
            case "ta-in":
            case "te-in":
                return inFlag;
            case "de-at":
                return deAtFlag;
            case "es-cl":   return clFlag;
            case "hu":
            case "hu-hu":
                return huFlag;

            case "sv-se":
                return seFlag;

            case "ko-kr":
                return koFlag;

            case "ms-my":
                return msMyFlag;

            case "cs-cz":
                return csFlag;

            case "nl-nl":
                return nlFlag;

            case "he-il":
                return ilFlag;

            case "nl-be":
            case "fr-be":
                return beFlag;
            case "tr-tr":
                return trFlag;

            case "fr-ch":
            case "de-ch":
            case "it-ch":
                return chFlag;

            case "zh-cn":
                return zhFlag;

            default:
                return unknownFlag;


        }


    }
}
