/*
 * Looks up fixed English interface strings and returns their Russian text when the device's system
 * language is Russian; otherwise it returns the text unchanged. Callers pass the English text
 * itself as the key.
 */
using UnityEngine;

public static class LocalizationManager {
  /// <summary>
  /// Selects the column read from labels: 0 is the English key and 1 is the Russian text. It is set
  /// to 1 on the first Translate call made under a Russian system language.
  /// </summary>
  static int langIndex = 0;

  /// <summary>
  /// Each row pairs an English key with its Russian text. Matching is exact, including case and the
  /// embedded newlines.
  /// </summary>
  static string[,] labels =  new string[,] {
    {"Start", "Старт"},
    {"Exit", "Выход"},
    {"Back", "Назад"},
    {"Records", "Рекорды"},
    {"About", "Об игре"},
    {"Settings", "Настройки"},
    {"Music", "Музыка"},
    {"Sounds", "Звуки"},
    {"Color", "Цвет"},
    {"Reset", "Сброс настроек"},
    {"Delete data?", "Удалить данные?"},
    {"Yes", "Да"},
    {"No", "Нет"},
    {"death count:", "подсчёт смертей:"},
    {"Game developed by", "Игра разработана"},
    {"Join Us!", "Присоединяйтесь к нам!"},
    {"Developers:\nYa\nKto-to Escho", "Разработчики:\nYa\nKto-to Escho"},
    {"Thanks:\nHer Ego Znaet\nI Ego Tozhe", "Благодарности:\nHer Ego Znaet\nI Ego Tozhe"},
    {"Shop", "Магазин"},
    {"Select level", "Выберите уровень"},
    {"Get coins", "Получить монеты"},
    {"Buy","Купить"},
    {"Cost:", "Цена:"},
    {"Ink", "Чернила"},
    {"Continue", "Продолжить"},
    {"Restart", "Рестарт"},
    {"Main menu", "Главное меню"},
    {"Level Complete", "Уровень пройден"},
    {"Next level", "Следующий"},
    {"Time:", "Время:"},
    {"Record:", "Рекорд:"},
    {"New Record!", "Новый рекорд!"},
    {"Score:", "Очки:"},
    {"Coins:", "Монеты:"}
  };

  public static string Translate(string text_) {

    if (Application.systemLanguage.ToString() == "Russian") {
      langIndex = 1;

    }

    // This is a linear scan over the rows. A key that is not in the table comes back as it was
    // given, so "Pause" returns "Pause".
    for (int i = 0; i < labels.GetLength(0); ++i) {
      if (text_ == labels[i, 0]) {
        return labels[i, langIndex];
      }
    }
    return text_;
  }
}
