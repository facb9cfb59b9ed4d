/*
 * Manages inventories stored as rows of (item, count). Give stacks onto a slot already holding the
 * item or fills an empty one. Take draws from as many slots as needed, and GetAmount sums a held
 * item across slots. A slot counts as empty when its item is 0 or its count is 0 or less, and Take
 * writes item 0 back when a slot reaches 0.
 */
namespace Game
{
    //An inventory is 16 slots of (item, count)
    class InventoryUtil
    {
        /// <summary>
        /// Gives one of the item.
        /// </summary>
        public static void Give(short[,] inventory, short item)
        {
            Give(inventory, item, 1);
        }

        //Adds to the slot that holds the item, else to the first empty slot; with every slot taken the items are lost
        public static void Give(short[,] inventory, short item, int count)
        {
            int emptySlot = -1;
            for (int slot = 0; slot < inventory.GetLength(0); slot++)
            {
                // Stacks onto the first slot holding the item, even if an empty slot was seen
                // earlier.
                if (inventory[slot, 0] == item && inventory[slot, 1] > 0)
                {
                    inventory[slot, 1] += (short)count;
                    return;
                }
                // Only the first empty slot is kept. A slot with a count of 0 or less is empty
                // whatever its item.
                if (emptySlot < 0 && (inventory[slot, 0] == 0 || inventory[slot, 1] <= 0))
                {
                    emptySlot = slot;
                }
            }
            // A count of 0 or less never claims an empty slot.
            if (emptySlot > -1 && count > 0)
            {
                inventory[emptySlot, 0] = item;
                inventory[emptySlot, 1] = (short)count;
            }
        }

        public static void Take(short[,] inventory, short item)
        {
            Take(inventory, item, 1);
        }

        public static void Take(short[,] inventory, short item, int count)
        {
            // Takes from slots in order until the count is met. Example: with slots holding 3 and
            // 5 of an item, taking 4 empties the first slot, resetting its item to 0, and leaves 4
            // in the second. If too few are held, all of them are taken and nothing reports the
            // shortfall.
            for (int slot = 0; slot < inventory.GetLength(0) && count > 0; slot++)
            {
                if (inventory[slot, 0] == item && inventory[slot, 1] > 0)
                {
                    int taken = count < inventory[slot, 1] ? count : inventory[slot, 1];
                    inventory[slot, 1] -= (short)taken;
                    count -= taken;
                    if (inventory[slot, 1] == 0)
                    {
                        inventory[slot, 0] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Sums the counts of every slot holding the item.
        /// </summary>
        public static int GetAmount(short[,] inventory, short item)
        {
            int amount = 0;
            for (int slot = 0; slot < inventory.GetLength(0); slot++)
            {
                if (inventory[slot, 0] == item && inventory[slot, 1] > 0)
                {
                    amount += inventory[slot, 1];
                }
            }
            return amount;
        }

        public static bool Contains(short[,] inventory, short item)
        {
            return GetAmount(inventory, item) > 0;
        }
    }
}
