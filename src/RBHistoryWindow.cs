/*
 * Appends one row per finished hand to the history window. Each row puts a result image into the
 * _rashiResult container and adds text to five parallel label columns: serial number, hand id,
 * birthday result, total played and amount won.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RBHistoryWindow : MonoBehaviour
{
    [SerializeField] private GameObject _rashiResult;
    [SerializeField] private GameObject _prefabResult;
    [SerializeField] private Text _serialNoLabel;
    [SerializeField] private Text _handIdLabel;
    [SerializeField] private Text _birthdayResult;
    [SerializeField] private Text _playLabel;
    [SerializeField] private Text _wonLabel;
    private bool _flag;
    private int _sNo;

    public void HistoryContent(string handId, double totalBet, string won, Sprite rashiSprite, string birthdayResult)
    {

        Debug.LogError("HistoryContent");

        // The counter is incremented before use, so the first row is numbered 1.
        _sNo++;
        // _flag is false only before the first row. From the second row on, every column gets a
        // blank-line separator first, which keeps the columns aligned; after three calls the
        // serial column reads "1\n\n2\n\n3".
        if (_flag)
        {
        
            _serialNoLabel.text += "\n\n";
            _handIdLabel.text += "\n\n";
            _birthdayResult.text += "\n\n";
            _playLabel.text += "\n\n";
            _wonLabel.text += "\n\n";
        }
        else
            _flag = true;

       
        GameObject resultPrefab = Instantiate(_prefabResult, _rashiResult.transform);
        resultPrefab.GetComponent<Image>().sprite = rashiSprite;
        resultPrefab.SetActive(true);
        _serialNoLabel.text += _sNo;
        _handIdLabel.text += handId;
        _birthdayResult.text += birthdayResult;
        // The double is appended using its default string conversion.
        _playLabel.text += totalBet;
        _wonLabel.text += won;
    }
}
