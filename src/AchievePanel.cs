/*
 * Rebuilds the achievement list every time Initialize is called. Old items are destroyed, then one
 * AchieveItem per achievement is created under _basePanel and shaded by the reached flag saved in
 * PlayerProfiler. Later unlocks update an existing item in place.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievePanel : MonoBehaviour
{
	[SerializeField] private Button _backButton;

	[SerializeField] private Transform _basePanel;

	private List<AchieveItem> _achieves = new List<AchieveItem>();

	private void Start()
	{
		_backButton.onClick.AddListener(OnBack);
	}

	private void OnBack()
	{
		gameObject.SetActive(false);
	}

	public void Initialize(int achievesCount, GameObject achievePrefab, Sprite[] images, string[] texts)
	{
		ClearItems();

		gameObject.SetActive(true);

		for (var i = 0; i < achievesCount; i++)
		{
			var go = Instantiate(achievePrefab);
			// Passing false keeps the prefab's local layout instead of preserving its world
			// position under the UI parent.
			go.transform.SetParent(_basePanel, false);

			var achieve = go.GetComponent<AchieveItem>();
			achieve.Initialize(images[i], texts[i], PlayerProfiler.GetAchieve(i));
			_achieves.Add(achieve);
		}
	}

	public void SetAchieveState(int index, bool state)
	{
		// Before the panel is first opened the list is empty, so unlock updates are ignored.
		if (index < _achieves.Count)
		{
			_achieves[index].SetState(state);
		}
	}

	private void ClearItems()
	{
		foreach (var achieveItem in _achieves)
		{
			Destroy(achieveItem.gameObject);
		}
		_achieves.Clear();
	}
}
