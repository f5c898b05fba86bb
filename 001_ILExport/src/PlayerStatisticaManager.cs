/*
 * Keeps a table of player statistics keyed by type, refills it from a server packet and adds a
 * derived attack win percentage. BytesRead rebuilds the table and recomputes the percentage as
 * entries arrive. Callers then read it through a copy or the two percentage getters.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class PlayerStatisticaManager
{
    private Dictionary<PlayerStatisticaType, int> _playerStatistica;

    public PlayerStatisticaManager()
    {
        _playerStatistica = new Dictionary<PlayerStatisticaType, int>();
    }

    public void BytesRead(ByteArray data)
    {
        _playerStatistica.Clear();
        // Seeds the first ten types with 0 so lookups of any of them succeed even when the packet
        // omits them.
        for (int i = 0; i < 10; i++)
        {
            if (!_playerStatistica.ContainsKey((PlayerStatisticaType)i)) _playerStatistica.Add((PlayerStatisticaType)i, 0);
        }
        // Up to 255 pairs follow, each a one-byte type and a 32-bit value that replaces any seeded
        // entry.
        byte count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            byte key = data.ReadUInt8();
            if(_playerStatistica.ContainsKey((PlayerStatisticaType)key))
                _playerStatistica.Remove((PlayerStatisticaType)key);
            _playerStatistica.Add((PlayerStatisticaType)key, data.ReadInt32());
            // Recomputed after every pair, so the stored percentage reflects the win and loss
            // counts received so far and overwrites any REDATORY_VICTORY value sent earlier in the
            // packet.
            CalculationWinningProbability();
        }
    }

    public Dictionary<PlayerStatisticaType, int> GetPlayerStaisticaList()
    {
        // Returns a copy, so callers can change it without touching the stored table.
        return new Dictionary<PlayerStatisticaType, int>(_playerStatistica);
    }

    private void CalculationWinningProbability()
    {
        int victory, failed;
        _playerStatistica.TryGetValue(PlayerStatisticaType.ATTACK_WIN_NUM, out victory);
        _playerStatistica.TryGetValue(PlayerStatisticaType.ATTACK_LOSE_NUM, out failed);
        if (victory != 0)
        {
            // Truncated percentage of attack wins over all attacks: 3 wins and 1 loss give 3/4*100
            // = 75. With zero wins the entry is left as it is, which also avoids dividing zero by
            // zero.
            var probability = (victory/((float)failed + (float)victory))*100f;
            _playerStatistica.Remove(PlayerStatisticaType.REDATORY_VICTORY);
            _playerStatistica.Add(PlayerStatisticaType.REDATORY_VICTORY, (int) probability);
        }
    }

    public void AddStatistica(PlayerStatisticaType defense, int value)
    {
        if (_playerStatistica.ContainsKey(defense))
        {
            _playerStatistica.Remove(defense);
        }
        _playerStatistica.Add(defense, value);
    }

    public int GetWinningProbability()
    {
        int winningp;
        // Returns 0 when the entry is absent; the same holds for the defense getter.
        _playerStatistica.TryGetValue(PlayerStatisticaType.REDATORY_VICTORY, out winningp);

        return winningp;
    }

    public int GetDefenseProbability()
    {
        int defensivep;
        _playerStatistica.TryGetValue(PlayerStatisticaType.DEFENSE_VICTORY, out defensivep);

        return defensivep;
    }
}
